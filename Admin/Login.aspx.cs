/*
 * Checks the admin user name and password through ClsMasterUser in SELECT mode. A returned row
 * stores its UId and UName in session and redirects to ProductHistory.aspx; no row shows an alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Admin_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        ClsMasterUser obj = new ClsMasterUser();
        DataSet oDS = new DataSet();
        try
        {
            oDS = obj.MasterUser_Details(string.Empty, txtUserName.Text, txtPassword.Text, string.Empty, string.Empty, string.Empty, "SELECT");
            if (oDS.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used.
                Session.Add("UserId", oDS.Tables[0].Rows[0]["UId"].ToString());
                Session.Add("User", oDS.Tables[0].Rows[0]["UName"].ToString());

                Response.Redirect("ProductHistory.aspx");
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, typeof(Page), "WrongCredentials", "alert('Invalid User Name or Password');", true);
            }
        }
        catch (Exception ex)
        {
            // Any error, including a result with no tables, is shown as an alert with the message
            // encoded for a JavaScript string.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ErrorPopUp", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
}
