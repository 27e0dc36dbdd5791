/*
 * Admin page for sub-category records, each linked to a parent category. It offers an add/edit
 * form, a filtered and paged grid, and bulk delete by checkbox. All data access goes through
 * Cls_Category with a mode string, and writes return a "status~message" text in the first cell.
 * The Save button's caption carries the form mode across postbacks, while lblSCId, lblSubCategory
 * and lblCategory carry the edited id and the applied search filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Category : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserId in session the user is sent to the login page; Response.Redirect(string)
        // ends the request, so later handlers can rely on Session["UserId"] being set.
        if (Session[ "UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        // Binding happens only on the first request; on postbacks the controls keep their items
        // through view state, and rebinding here would reset selections before the click handlers
        // read them.
        if (!IsPostBack)
        {
            FillCategory();
            FillSubCategory();
            FillGrid();
        }
    }
    /// <summary>
    /// Binds the edit form's parent list, showing CategoryName and posting C_Id. The "--Select--"
    /// item with value "0" is inserted even when no rows come back, so index 0 is always the
    /// placeholder that clearall returns to.
    /// </summary>
    private void FillCategory()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.Category_Details(string.Empty, string.Empty, "SELECTDDL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlcategory.DataSource = ds.Tables[0];
                ddlcategory.DataTextField = "CategoryName";
                ddlcategory.DataValueField = "C_Id";
                ddlcategory.DataBind();
            }
            ddlcategory.Items.Insert(0, new ListItem("--Select--", "0"));
            ddlcategory.SelectedIndex = 0;
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Fills the search drop-down from the same SELECTDDL query, with the same placeholder, so
    /// btnRefresh can reset it to index 0.
    /// </summary>
    private void FillSubCategory()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.Category_Details(string.Empty, string.Empty, "SELECTDDL");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlSubCategory.DataSource = ds.Tables[0];
                ddlSubCategory.DataTextField = "CategoryName";
                ddlSubCategory.DataValueField = "C_Id";
                ddlSubCategory.DataBind();
            }
            ddlSubCategory.Items.Insert(0, new ListItem("--Select--", "0"));
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Uses the filter last applied by btnSearch, read from the labels rather than the search box,
    /// so paging, saves and deletes keep the same filtered set. An empty result binds null, which
    /// clears rows left from an earlier binding.
    /// </summary>
    private void FillGrid()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.MasterCategory_Details(string.Empty, lblSubCategory.Text, string.Empty, lblCategory.Text, string.Empty, "SELECT");
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdCategory.DataSource = ds.Tables[0];
                grdCategory.DataBind();
            }
            else
            {
                grdCategory.DataSource = null;
                grdCategory.DataBind();
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Collects ids only from checked rows on the grid page now shown. For example, rows 3 and 7
    /// give "3,7,", which becomes "3,7" after trimming.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string Ids = string.Empty;
        try
        {
            foreach (GridViewRow gr in grdCategory.Rows)
            {
                if (((CheckBox)gr.FindControl("Chk_Delete")).Checked)
                {
                    Ids = Ids + ((Label)gr.FindControl("lblSC_Id")).Text + ",";
                }
            }
            if (Ids == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('Please Check Atleast One Category For Delete...')", true);
            }
            else
            {
                Ids = Ids.TrimEnd(',');
                DeleteCategory(Ids);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The caption is the mode flag: GetDetails sets "Update" and clearall sets "Save",
        // choosing between INSERT with no id and UPDATE with the id in lblSCId.
        if (btnSave.Text == "Save")
        {
            SaveUpdateCategory(string.Empty, "INSERT");
        }
        else
        {
            SaveUpdateCategory(lblSCId.Text.Trim(), "UPDATE");
        }
    }
    /// <summary>
    /// Sends every id in one DELETE call. A reply of "success~Deleted" shows "Deleted" and reloads
    /// the grid; any other reply shows its text before the first "~". No rows back means no
    /// message.
    /// </summary>
    private void DeleteCategory(string Ids)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.MasterCategory_Details(string.Empty, string.Empty, Ids, string.Empty, string.Empty, "DELETE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                string[] Msg = ds.Tables[0].Rows[0][0].ToString().Split('~');
                if (Msg[0] == "success")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[1]) + "')", true);
                    FillGrid();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "WrongPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[0]) + "')", true);
                }
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// Posts the trimmed name, the chosen parent C_Id and the session user. On success clearall
    /// runs before the reload, so the button returns to "Save" and the next click inserts.
    /// </summary>
    private void SaveUpdateCategory(string id, string Mode)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.MasterCategory_Details(id, txtSubCategoryName.Text.Trim(), string.Empty, ddlcategory.SelectedItem.Value, Session["UserId"].ToString(), Mode);
            string[] Msg = ds.Tables[0].Rows[0][0].ToString().Split('~');
            if (Msg[0] == "success")
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('"+HttpUtility.JavaScriptStringEncode(Msg[1])+"');", true);
                clearall();
                FillGrid();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "WrongPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[0]) + "');", true);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    /// <summary>
    /// With "--Select--" chosen the category filter becomes "0", while btnRefresh sets it to "", so
    /// those two states reach the data layer as different values.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        lblSubCategory.Text = txtSubCategory.Text;
        lblCategory.Text = ddlSubCategory.SelectedItem.Value;
        FillGrid();
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        lblSubCategory.Text =txtSubCategory.Text= "";
        lblCategory.Text = "";
        ddlSubCategory.SelectedIndex = 0;
        FillGrid();
    }
    protected void btnClearAll_Click(object sender, EventArgs e)
    {
        clearall();
    }
    private void clearall()
    {
        txtSubCategoryName.Text = "";
        ddlcategory.SelectedIndex = 0;
        btnSave.Text = "Save";
    }
    protected void grdCategory_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "EDITDATA")
            {
                string SCId = e.CommandArgument.ToString();
                GetDetails(SCId);
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    protected void grdCategory_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The index must be set before rebinding, since only FillGrid rebinds and the grid would
        // otherwise stay on the old page.
        grdCategory.PageIndex = e.NewPageIndex;
        FillGrid();
    }
    /// <summary>
    /// Loads one record with SELECTID and switches to "Update". If C_Id is not an item in
    /// ddlcategory, setting SelectedValue throws, the catch shows the message, and the caption
    /// stays as it was.
    /// </summary>
    private void GetDetails(string SCId)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Category objcat = new Cls_Category();
            ds = objcat.MasterCategory_Details(SCId, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTID");
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblSCId.Text = ds.Tables[0].Rows[0]["SC_Id"].ToString();
                txtSubCategoryName.Text = ds.Tables[0].Rows[0]["SubCategoryName"].ToString();
                ddlcategory.SelectedValue = ds.Tables[0].Rows[0]["C_Id"].ToString();
                btnSave.Text = "Update";
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
}
