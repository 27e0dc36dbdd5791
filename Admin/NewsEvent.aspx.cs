/*
 * Runs an admin page for news and events. A grid lists the records, a form inserts or edits one
 * with an optional image, and checked rows can be deleted. Every database action goes through
 * Cls_NewsEvent.NewsEvent_SaveUpdateEdit, and its last argument picks SELECT, SELECTID, INSERT,
 * UPDATE or DELETE. The Save button's text doubles as the form mode: GetDetails sets it to Update
 * and clearall sets it back to Save. lblNEId carries the edited id between postbacks, and lblTitle
 * carries the search filter. After each successful change FillGrid rebinds the grid.
 */
using System;
using System.Data;
using System.Configuration; using System.Collections; using System.Web;
using System.Web.Security; using System.Web.UI; using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; using System.Web.UI.HtmlControls;
using System.Drawing;
public partial class Admin_NewsEvent : System.Web.UI.Page
{
    #region "Declaration"
    /// <summary>
    /// Filled from the session on every request. The handlers below read Session["UserId"] directly
    /// instead.
    /// </summary>
    string uid;
    #endregion

    #region "Events"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every request needs a logged-in user. Without UserId the browser is redirected to the
        // login page before the session value is read.
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        uid = Session["UserId"].ToString();
        
        // The grid is bound only on first load. On postbacks it keeps its view state, and the
        // handlers rebind it after each change.
        if (!IsPostBack)
        {
            FillGrid();
        }
    }
    #endregion
    #region "Methods"
    private void FillGrid()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_NewsEvent NE_Obj = new Cls_NewsEvent();
            // Only the title filter from lblTitle and the SELECT mode are passed. btnSearch_Click
            // fills that label and btnRefresh_Click clears it.
            ds = NE_Obj.NewsEvent_SaveUpdateEdit(string.Empty, lblTitle.Text, string.Empty, string.Empty, string.Empty, string.Empty, "SELECT");
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdNE.DataSource = ds.Tables[0];
                grdNE.DataBind();
            }
            else
            {
                // Binding null empties the grid when nothing matches, so old rows are not left on
                // screen.
                grdNE.DataSource = null;
                grdNE.DataBind();
            }
        }
        catch (Exception ex)
        {
            // Errors appear as a browser alert. The message is JavaScript-encoded so quotes or
            // line breaks in it don't break the script.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void btnClearAll_Click(object sender, EventArgs e)
    {
        clearall();
    }
    private void clearall()
    {
        txtTitle.Text = txtDt.Text = txtDisc.Text = "";
        hl1.Text = "";
        // Setting the text back to Save makes the next save an INSERT.
        btnSave.Text = "Save";
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string Ids = string.Empty;
        try
        {
            // Collects the NE_Id of each checked row into a comma list. For example, checked rows
            // 4 and 9 give "4,9,", which the trim below turns into "4,9".
            foreach (GridViewRow GV in grdNE.Rows)
            {
                if (((CheckBox)GV.FindControl("Chk_Delete")).Checked)
                {
                    Ids += ((Label)GV.FindControl("lblNE_Id")).Text + ",";
                }
            }
            // When no row is checked, the delete call is skipped and the user gets a warning.
            if (Ids == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('Please Check Atleast One Category For Delete...')", true);
            }
            else
            {
                Ids = Ids.TrimEnd(',');
                DeleteNewsEvent(Ids);
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The button text tells an insert from an update. GetDetails sets Update and also fills
        // lblNEId with the record id.
        if (btnSave.Text == "Save")
        {
            SaveUpdateNE(string.Empty, "INSERT");
        }

        else
        {
            SaveUpdateNE(lblNEId.Text.Trim(), "UPDATE");
        }
    }
    
    private void DeleteNewsEvent(string Ids)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_NewsEvent NE_Obj = new Cls_NewsEvent();
            // The id list goes in the fifth argument, the same slot that carries the description
            // on save.
            ds = NE_Obj.NewsEvent_SaveUpdateEdit(string.Empty, string.Empty, string.Empty, string.Empty, Ids, string.Empty, "DELETE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The first cell of the first row holds a '~'-separated reply: the word success,
                // then a message, as in "success~Deleted". Any other first part is shown as the
                // error text itself.
                string[] strvalueData = ds.Tables[0].Rows[0][0].ToString().Split('~');
                if (strvalueData[0] == "success")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('" + strvalueData[1] + "')", true);
                    FillGrid();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('" + strvalueData[0] + "')", true);
                }
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    private void SaveUpdateNE(string id, string Mode)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_NewsEvent NE_Obj = new Cls_NewsEvent();
            string extension = string.Empty;

            if (imgUpload.HasFile)
            {
                string fileName = imgUpload.PostedFile.FileName;
                if (fileName != string.Empty)
                {
                    string strFileName = System.IO.Path.GetFileName(fileName);
                    extension = System.IO.Path.GetExtension(strFileName).ToLower();
                    // Only these image extensions pass. Anything else marks extension as "wrong",
                    // and the method returns before the database is called.
                    if (extension != ".jpg" && extension != ".png" && extension != ".gif" && extension != ".jpeg" && extension != ".bmp")
                    {
                        extension = "wrong";
                    }
                }
            }

            if (extension == "wrong")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "clientScript", "alert('Upload Image in given format!!')", true);
                return;
            }

            // With no new upload but a stored image name in hl1, the old extension is sent again
            // so an update keeps the stored image type. With neither, extension stays empty.
            if (imgUpload.PostedFile.FileName == "" && hl1.Text != "")
            {
                extension = System.IO.Path.GetExtension(hl1.Text).ToLower();
            }

            // Title and date are trimmed, the description is sent as typed, and the session user
            // id goes along with the mode.
            ds = NE_Obj.NewsEvent_SaveUpdateEdit(id, txtTitle.Text.Trim(), extension, txtDt.Text.Trim(), txtDisc.Text, Session["UserId"].ToString(), Mode);
            // The third part of the reply becomes the stored file's base name. For example,
            // "success~Saved~12" with ".jpg" gives 12.jpg.
            string[] strvalueData = ds.Tables[0].Rows[0][0].ToString().Split('~');
            if (strvalueData[0] == "success")
            {

                if (btnSave.Text == "Save" || btnSave.Text == "Update")
                {
                    ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('" + strvalueData[1] + "');", true);

                    // Files are written only after the database reports success, because the file
                    // name comes from the reply. The full image is saved first since both
                    // thumbnails are made from that saved file.
                    if (imgUpload.HasFile)
                    {
                        string photolink = string.Empty;
                        string midThumb = string.Empty;
                        string thumblink = string.Empty;
                        photolink = "~/UploadImages/NewsEventImages/" + strvalueData[2] + extension;
                        thumblink = "~/UploadImages/NewsEventImages/Thumb/" + strvalueData[2] + extension;
                        midThumb = "~/UploadImages/NewsEventImages/MidThumb/" + strvalueData[2] + extension;

                        imgUpload.SaveAs(Server.MapPath(photolink));

                        System.Drawing.Bitmap myThumbnail = ImageController.CreateThumbnail(Server.MapPath(photolink));
                        // using disposes each bitmap right after it is written, which releases its
                        // memory and file handle.
                        using (myThumbnail)
                        {
                            myThumbnail.Save(Server.MapPath(thumblink));
                        }

                        System.Drawing.Bitmap myThumbnail2 = ImageController.CreateSmallThumbnail(Server.MapPath(photolink));

                        using (myThumbnail2)
                        {
                            myThumbnail2.Save(Server.MapPath(midThumb));
                        }
                    }
                    ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('" + strvalueData[1] + "');", true);
                }
                // After both an insert and an update, the form goes back to Save mode and the grid
                // is reloaded.
                clearall();
                FillGrid();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "WrongPopUp", "alert('" + strvalueData[0] + "');", true);
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    #endregion

    protected void btnSearch_Click(object sender, EventArgs e)
    {

        // The title box doubles as the search input. Copying it into lblTitle keeps the filter for
        // later paging and rebinding.
        lblTitle.Text = txtTitle.Text;
        FillGrid();
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {

        // Clearing lblTitle drops the title filter that FillGrid passes.
        lblTitle.Text = "";
        FillGrid();
    }


    protected void grdNE_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Only the EDITDATA command is handled. Its argument is the record id.
            if (e.CommandName == "EDITDATA")
            {
                string strid = e.CommandArgument.ToString();
                GetDetails(strid);
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }

    }
    protected void grdNE_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging rebinds with the filter still held in lblTitle.
        grdNE.PageIndex = e.NewPageIndex;
        this.FillGrid();
    }
    private void GetDetails(string NEId)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_NewsEvent NE_Obj = new Cls_NewsEvent();
            // SELECTID loads one record by id. The columns read below must appear in its result.
            ds = NE_Obj.NewsEvent_SaveUpdateEdit(NEId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblNEId.Text = ds.Tables[0].Rows[0]["NE_Id"].ToString();
                txtTitle.Text = ds.Tables[0].Rows[0]["Title"].ToString();
                txtDt.Text = ds.Tables[0].Rows[0]["Date"].ToString();
                txtDisc.Text = ds.Tables[0].Rows[0]["Discription"].ToString();
                hl1.Text = ds.Tables[0].Rows[0]["ImageName"].ToString();
                // The link points at the MidThumb copy that SaveUpdateNE writes.
                hl1.NavigateUrl = "~/UploadImages/NewsEventImages/MidThumb/" + ds.Tables[0].Rows[0]["ImageName"].ToString();
                // With Update as the button text, the next save becomes an UPDATE of the id in
                // lblNEId.
                btnSave.Text = "Update";
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    protected void grdNE_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
           
        }
    }
}
