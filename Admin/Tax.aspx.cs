/*
 * Edits a single tax setting holding three rates: CGST, SGST and IGST. CheckTaxStatus asks Cls_Tax
 * whether a row exists and sets the save mode and lblTaxId. It runs on first load and again inside
 * clearall. As a result, the first successful INSERT re-queries and leaves the page in Update mode
 * with the new id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Tax : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        if (!IsPostBack)
        {
            // Only on first load; on postbacks the caption and lblTaxId come from view state.
            CheckTaxStatus();
        }
    }
    /// <summary>
    /// Sets the save mode from the stored tax row. With rows present, the caption becomes "Update"
    /// and lblTaxId takes the part after the first "~" in the first cell. For example, "x~5" gives
    /// 5. With no rows, or a "NOT EXISTS" cell, it becomes "Save".
    /// </summary>
    private void CheckTaxStatus()
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Tax objtax = new Cls_Tax();
            ds = objtax.Tax_Details(string.Empty, "CHECK");
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0][0].ToString() == "NOT EXISTS")
                {
                    btnSave.Text = "Save";
                }
                else
                {
                    string[] RtnVal = ds.Tables[0].Rows[0][0].ToString().Split('~');
                    if (RtnVal[1] != "")
                    {
                        lblTaxId.Text = RtnVal[1];
                    }
                    else
                    {
                        lblTaxId.Text = "";
                    }
                    btnSave.Text = "Update";
                }
            }
            else
            {
                btnSave.Text = "Save";
            }
        }
        catch (Exception Ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Ex.Message) + "')", true);
        }
    }
    protected void btnClearAll_Click(object sender, EventArgs e)
    {
        clearall();
    }
    /// <summary>
    /// The rate boxes are emptied and never reloaded. CheckTaxStatus sets only the id and caption,
    /// so in Update mode the form starts blank.
    /// </summary>
    private void clearall()
    {
        txtCGST.Text = txtSGST.Text = txtIGST.Text = "";
        CheckTaxStatus();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The caption set by CheckTaxStatus decides between INSERT with no id and UPDATE of
        // lblTaxId.
        if (btnSave.Text == "Save")
        {
            SaveUpdateTax(string.Empty, "INSERT");
        }
        else
        {
            SaveUpdateTax(lblTaxId.Text.Trim(), "UPDATE");
        }
    }
    private void SaveUpdateTax(string id, string Mode)
    {
        try
        {
            DataSet ds = new DataSet();
            Cls_Tax objtax = new Cls_Tax();
            // The rates are sent as trimmed text; no number check is done here.
            ds = objtax.SaveUpdate_Tax(id, txtCGST.Text.Trim(), txtSGST.Text.Trim(), txtIGST.Text.Trim(), Session["UserId"].ToString(), Mode);
            string[] Msg = ds.Tables[0].Rows[0][0].ToString().Split('~');
            // "success~text" shows the text and re-runs the status check; any other reply shows
            // its part before the first "~" and keeps the typed values.
            if (Msg[0] == "success")
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "SuccessPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(Msg[1]) + "');", true);
                clearall();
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
}
