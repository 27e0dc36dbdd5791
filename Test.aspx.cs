/*
 * When the button is clicked, the text box value is placed into the enquiry HTML template and
 * mailed to the admin address over SMTP, with host, port, credentials and addresses read from
 * appSettings. Only after that send succeeds, a thank-you template is filled with the same value
 * and sent to it through Connection.SendEmail1. A static helper reads an HTML file into a
 * StringBuilder line by line.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Web.Security;
using System.Net.Mail;


public partial class Test : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void btnsend_Click(object sender, EventArgs e)
    {
        Connection ObjConnection = new Connection();

        StringBuilder builder = new StringBuilder();

        builder = ObjConnection.ReadHtmlFile(Server.MapPath("Template/EnquiryTemplate.html"));

        // Every #Name# placeholder gets the HTML-encoded text box value, so markup typed by the
        // user appears as text in the HTML mail.
        builder.Replace("#Name#", HttpUtility.HtmlEncode(txtsend.Text));

        string mailstatus = "";
        try
        {
            MailMessage msg = new MailMessage();
            msg.To.Add(System.Configuration.ConfigurationManager.AppSettings["AdminAddress"]);

            MailAddress fromAddress = new MailAddress(System.Configuration.ConfigurationManager.AppSettings["FromAddress"]);
            msg.From = fromAddress;
            msg.Subject = (System.Configuration.ConfigurationManager.AppSettings["Enquiry"]);

            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(builder.ToString(), null, "text/html");

            msg.AlternateViews.Add(htmlView);

            // Host comes from IPAddress and port from PortNo; a non-numeric PortNo makes
            // Convert.ToInt32 throw, which the catch below passes on.
            SmtpClient SmtpMail = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32((System.Configuration.ConfigurationManager.AppSettings["PortNo"])));
            System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SMTPUserName"], System.Configuration.ConfigurationManager.AppSettings["SMTPPassword"]);
            SmtpMail.Credentials = credentials;

            // Disposing the client and the message after Send releases the SMTP connection and the
            // message's resources.
            using (SmtpMail)
            using (msg)
            {
                SmtpMail.Send(msg);
            }
            mailstatus = "1";

        }
        catch (Exception exp)
        {
            mailstatus = "0";
            // Because the exception is rethrown, the thank-you mail below is reached only when the
            // admin mail was sent.
            throw exp;
        }
        if (mailstatus == "0")
        {
            mailstatus = "0";
        }
        else if (mailstatus == "1")
        {
            mailstatus = "1";
            // The text box value serves as the recipient address of the thank-you mail, and the
            // status string returned by SendEmail1 replaces mailstatus.
            mailstatus = MailBodyClient(txtsend.Text);
        }
    }

    private string MailBodyClient(string Email)
    {
        Connection ObjConnection = new Connection();
        string Subject = (System.Configuration.ConfigurationManager.AppSettings["ThanksForEnquiry"]);
        StringBuilder builder = new StringBuilder();
        builder = ObjConnection.ReadHtmlFile(Server.MapPath("Template/ThanksForEnquiry.html"));
        builder.Replace("#Name#", HttpUtility.HtmlEncode(Email));
        string Status = ObjConnection.SendEmail1(Email, builder.ToString(), Subject);
        return Status;
    }

    /// <summary>
    /// Lines are joined without line breaks, and any read error is swallowed, so the caller gets
    /// whatever was read, possibly an empty builder.
    /// </summary>
    public static System.Text.StringBuilder ReadHtmlFile(string htmlFileNameWithPath)
    {
        System.Text.StringBuilder HTML = new System.Text.StringBuilder();

        try
        {
            using (StreamReader sr = new StreamReader(htmlFileNameWithPath))
            {
                string currentline;

                while ((currentline = sr.ReadLine()) != null)
                {
                    HTML.Append(currentline);
                }
            }

        }
        catch
        { }

        return HTML;

    }

}
