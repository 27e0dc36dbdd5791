/*
 * Lets a signed-in user change their password. The new and confirm boxes must match before
 * anything is sent. LogIn.ChangePassword then receives the session user id and name, the old and
 * new passwords, and the CHANGEPASSWORD mode. The first cell of the reply is shown as an alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_ChangePassword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session[ "UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
    }
    private void ChangePassword()
    {
        DataSet ds = new DataSet();
        LogIn objlog = new LogIn();
        // The comparison is exact and case-sensitive; a mismatch only warns and makes no call.
        if (txtNewPswd.Text == txtConfPswd.Text)
        {
            ds = objlog.ChangePassword(Session["UserId"].ToString(), Session["User"].ToString(), txtOldPswd.Text, txtNewPswd.Text, string.Empty, "CHANGEPASSWORD");
            string Str = string.Empty;
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Str = ds.Tables[0].Rows[0][0].ToString();
                    // The fields are cleared only when a message comes back; an empty reply or
                    // empty table leaves the form as typed and shows nothing.
                    if (Str != "")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "clientScript", "alert('" + HttpUtility.JavaScriptStringEncode(Str) + "')", true);
                        clearall();
                    }
                }
            }
        }
        else
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "clientScript", "alert('Confirm Password is Mismathed with New Password')", true);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        ChangePassword();
    }
    private void clearall()
    {
        txtOldPswd.Text = "";
        txtNewPswd.Text = "";
        txtConfPswd.Text = "";
    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
        clearall();
    }
}
