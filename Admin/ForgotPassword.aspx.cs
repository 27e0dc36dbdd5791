/*
 * Handles the admin forgot-password form. The submit button passes the entered e-mail to a LogIn
 * procedure in "Forgotpassword" mode. The first cell of the result is read as a tilde-separated
 * status string. On success, an HTML template is filled with the user name and returned password
 * and sent by e-mail. Messages from the procedure or the mailer are shown in lblmsg.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;

public partial class Admin_ForgotPassword : System.Web.UI.Page
{
    LogIn Obj_LogIn = new LogIn();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    private void forgotpassword(string name, string email)
    {
        DataSet ds = new DataSet();
     
        try
        {
            ds = Obj_LogIn.ChangePassword("0", string.Empty, string.Empty, string.Empty, email, "Forgotpassword");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string result = ds.Tables[0].Rows[0][0].ToString();
                // Element 0 is the status, element 1 the message shown on success, and element 2
                // the password on success or the message otherwise; e.g. "success~Sent~abc" shows
                // "Sent" and mails "abc".
                string[] args = result.Split('~');
                if (args[0] == "success")
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string pass = args[2];
                        lblmsg.ForeColor = System.Drawing.Color.White;
                        lblmsg.Text = args[1];
                        // The mail uses the text box values rather than the method's parameters,
                        // and any mailer result other than "success" replaces the shown message.
                        string emailvalid = MailBodyClient(txtuName.Text, txtemail.Text, pass);
                        if (emailvalid != "success")
                        {
                            lblmsg.Text = emailvalid;
                        }

                    }
                    else
                    {
                        lblmsg.Text = args[2];

                    }
                }
                else
                {
                    lblmsg.Visible = true;
                    lblmsg.Text = args[2];

                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    private string MailBodyClient(string Name, string Email, string Pass)
    {
        Connection connection = new Connection();
        string strmsg = System.Configuration.ConfigurationManager.AppSettings["Forgotpassword"];
        StringBuilder builder = new StringBuilder();
        // The #UserName# and #Password# placeholders are replaced before the body goes to
        // SendEmail with the Forgotpassword app setting.
        builder = connection.ReadHtmlFile(Server.MapPath("~/Template/ForgotPassword.htm"));
        builder.Replace("#UserName#", Name);
        builder.Replace("#Password#", Pass);
        string result = connection.SendEmail(Email, builder.ToString(), strmsg);
        return result;

    }
    protected void btnsubmit_Click(object sender, EventArgs e)
    {
        forgotpassword(txtuName.Text, txtemail.Text);
        // Both boxes are cleared after every attempt, whatever its outcome.
        txtuName.Text = txtemail.Text = "";
    }
}
