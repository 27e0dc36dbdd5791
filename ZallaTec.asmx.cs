/*
 * Exposes an ASMX web service that passes request fields to data classes and writes the returned
 * rows as JSON shaped {"Result":[{column:value}]}. Each public method calls its data class inside
 * a try and turns any exception into one row whose "success" column is "-1". Otherwise it copies a
 * chosen result table through, then serializes it row by row straight to Context.Response. Several
 * results pack '~'-separated values into their first cell, which the methods split by position.
 * The order, invoice, enquiry and forgot-password paths also fill HTML templates from the Template
 * folder and send mail through Connection or an SmtpClient built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.Collections.Specialized;

/// <summary>
/// The WebService attributes publish every [WebMethod] below. The class has no fields and the
/// constructor does no setup, so each call creates its own data-class instances and no state is
/// shared between requests.
/// </summary>
[WebService(Namespace = "http://app.zallatec.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ZallaTec : System.Web.Services.WebService
{
    public ZallaTec()
    {

    }

    #region Login_Request
    /// <summary>
    /// Looks up a user through SginIn with the operation "Login" and every other slot blank. The
    /// response holds every row and column of the first result table. It is an empty Result array
    /// when that table is missing or has no rows, and [{"success":"-1"}] when the call throws.
    /// </summary>
    [WebMethod(Description = "LoginDetails")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void LoginDetails(string EmailId, string Password)
    {
        var serializer = new JavaScriptSerializer();
        LogIn objLoginDetails = new LogIn();
        string dsLogin = "";
        DataSet dsLogin_Details = new DataSet();
        DataTable dtblLogin = new DataTable();
        // Starts as an empty table with no columns, so the Rows and Columns checks below never
        // meet null even when nothing is returned.
        DataTable dsLoginDetail = new DataTable();
        DataRow dr;
        try
        {
            // Argument positions matter: the password goes in the third slot and the email in the
            // fourth. The sign-up, profile and password methods reuse the same thirteen-slot call
            // with a different final operation code.
            dsLogin_Details = objLoginDetails.SginIn(string.Empty, string.Empty, Password, EmailId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Login");
        }
        catch (Exception)
        {
            // On failure the output table becomes one "success" column with one "-1" row. The
            // DataSet stays the empty one created above, so the checks below leave this row in
            // place.
            dsLogin = "-1";
            dtblLogin.Columns.Add("success");
            dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);

        }
        // Each result row becomes a dictionary keyed by column name, so the JSON keys are exactly
        // the column names of the result table.
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // Both tests are needed: with no tables Tables[0] would throw. When table 0 exists but has
        // no rows, the placeholder and dtblLogin stay untouched and Result is an empty array.
        if (dsLogin_Details.Tables.Count > 0 && dsLogin_Details.Tables[0].Rows.Count > 0)
        {
            dsLoginDetail = dsLogin_Details.Tables[0];
        }
        if (dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            dsLogin = dsLoginDetail.Rows[0][0].ToString();
            // The result table replaces the output table whole, so a table with columns Id and
            // Name becomes objects {"Id":...,"Name":...}.
            dtblLogin = dsLoginDetail;
        }

        // Rows are copied in table order, one dictionary per row, with every column included.
        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        // The content type is set before writing so clients read the body as UTF-8 JSON. The
        // anonymous object wraps the list under a single Result key.
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region SignUp_Request
    /// <summary>
    /// Registers a user by passing the form fields to SginIn with operation "S". The Id and
    /// old-password slots are left blank, and the first result table is returned the same way as in
    /// LoginDetails.
    /// </summary>
    [WebMethod(Description = "SginUp")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void SginUp(string Name, string Password, string EmailId, string MobileNo, string GSTNo, string UAddress, string UCity, string UState, string UType, string DAddress)
    {

        var serializer = new JavaScriptSerializer();
        LogIn objLoginDetails = new LogIn();
        string dsLogin = "";
        DataSet dsLogin_Details = new DataSet();
        DataTable dtblLogin = new DataTable();
        DataTable dsLoginDetail = new DataTable();
        DataRow dr;
        try
        {
            // Slot order is Id, Name, Password, EmailId, MobileNo, GSTNo, UAddress, UCity, UState,
            // UType, old password, DAddress, operation. Fields are matched strictly by position.
            dsLogin_Details = objLoginDetails.SginIn(string.Empty, Name, Password, EmailId, MobileNo, GSTNo, UAddress, UCity, UState, UType, string.Empty, DAddress, "S");

        }
        catch (Exception)
        {
            // An exception yields the single "-1" success row, and nothing from a partial result
            // is returned.
            dsLogin = "-1";
            dtblLogin.Columns.Add("success");
            dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // Only the first result table is read; any further tables are not part of the response.
        if (dsLogin_Details.Tables.Count > 0 && dsLogin_Details.Tables[0].Rows.Count > 0)
        {
            dsLoginDetail = dsLogin_Details.Tables[0];
        }
        if (dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            dsLogin = dsLoginDetail.Rows[0][0].ToString();
            dtblLogin = dsLoginDetail;
        }

        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region Update_Profile_Request
    /// <summary>
    /// Updates a profile by passing the user Id in the first slot and operation "UP" to SginIn. The
    /// password and user-type slots are left blank, so this call carries no password.
    /// </summary>
    [WebMethod(Description = "UpdateUserProfile")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void UpdateUserProfile(string Id, string Name, string EmailId, string MobileNo, string GSTNo, string UAddress, string UCity, string UState, string DAddress)
    {

        var serializer = new JavaScriptSerializer();
        LogIn objLoginDetails = new LogIn();
        string dsLogin = "";
        DataSet dsLogin_Details = new DataSet();
        DataTable dtblLogin = new DataTable();
        DataTable dsLoginDetail = new DataTable();
        DataRow dr;
        try
        {
            // EmailId and the address fields go into the same slots as in sign-up, with Id added
            // in front.
            dsLogin_Details = objLoginDetails.SginIn(Id, Name, string.Empty, EmailId, MobileNo, GSTNo, UAddress, UCity, UState, string.Empty, string.Empty, DAddress, "UP");

        }
        catch (Exception)
        {
            dsLogin = "-1";
            dtblLogin.Columns.Add("success");
            dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // Same pass-through as the other account methods: a result table with rows is returned
        // whole. Otherwise Result is empty, unless the call threw.
        if (dsLogin_Details.Tables.Count > 0 && dsLogin_Details.Tables[0].Rows.Count > 0)
        {
            dsLoginDetail = dsLogin_Details.Tables[0];
        }
        if (dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            dsLogin = dsLoginDetail.Rows[0][0].ToString();
            dtblLogin = dsLoginDetail;
        }

        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region ChangePassword_Request
    /// <summary>
    /// Changes a password through SginIn with operation "U", putting NewPassword in the password
    /// slot and OldPassword in the eleventh slot. Unlike the login path, a one-column result is
    /// reduced to the first '~' segment of its first cell; wider results pass through unchanged.
    /// </summary>
    [WebMethod(Description = "ChangePassword")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void ChangePassword(string EmailId, string OldPassword, string NewPassword)
    {

        var serializer = new JavaScriptSerializer();
        LogIn objLoginDetails = new LogIn();
        string dsLogin = "";
        DataSet dsLogin_Details = new DataSet();
        DataTable dtblLogin = new DataTable();
        DataTable dsLoginDetail = new DataTable();
        DataRow dr;
        try
        {

            dsLogin_Details = objLoginDetails.SginIn(string.Empty, string.Empty, NewPassword, EmailId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, OldPassword, string.Empty, "U");
            // Table 0 is taken here even when it has no rows, so the single-column test below
            // still applies to it.
            if (dsLogin_Details.Tables.Count > 0)
            {
                dsLoginDetail = dsLogin_Details.Tables[0];

            }

        }
        catch (Exception)
        {
            dsLogin = "-1";
            dtblLogin.Columns.Add("success");
            dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        if (dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            // Example: a first cell of "A~B~C" gives USERMASTER ["A","B","C"] and dsLogin "A". A
            // cell with no '~' is kept whole.
            string[] USERMASTER = (dsLoginDetail.Rows[0][0].ToString()).Split('~');
            dsLogin = USERMASTER[0];
        }
        // On the error path dsLoginDetail is the placeholder with no columns, so this test is
        // false and the "-1" row from the catch is kept. A one-column result with no rows still
        // gives [{"success":""}], because dsLogin stays empty.
        if (dsLoginDetail.Columns.Count == 1)
        {
            dtblLogin.Columns.Add("success");
            dr = dtblLogin.NewRow();
            dr[0] = dsLogin;

            dtblLogin.Rows.Add(dr);
        }
        else if (dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            // Results with more than one column are returned as they are, without splitting the
            // first cell.
            dtblLogin = dsLoginDetail;
        }
        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region Forget_Password_Request

    /// <summary>
    /// Looks up an account by email with operation "F". When the first cell reports "success" with
    /// a non-empty password, it mails that password to the address in the result and reports the
    /// mail outcome. The JSON is one "success" row for a one-column result, the table itself for a
    /// wider one, or "-1" when anything in the try throws.
    /// </summary>
    [WebMethod(Description = "ForgotPassword")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void ForgotPassword(string EmailId)
    {

        var serializer = new JavaScriptSerializer();
        LogIn objLoginDetails = new LogIn();
        string dsLogin = "";
        DataSet dsLogin_Details = new DataSet();
        DataTable dtblLogin = new DataTable();
        DataTable dsLoginDetail = new DataTable();
        try
        {

            dsLogin_Details = objLoginDetails.SginIn(string.Empty, string.Empty, string.Empty, EmailId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "F");
            if (dsLogin_Details.Tables.Count > 0)
            {
                dsLoginDetail = dsLogin_Details.Tables[0];
                if (dsLoginDetail.Rows.Count > 0)
                {
                   // The first cell is '~'-separated; positions 0, 2, 3 and 4 are read as status,
                   // email, password and user name. When the status is "success" but there are
                   // fewer than five segments, row[4] throws and the catch turns it into "-1".
                   string  row1 = dsLoginDetail.Rows[0][0].ToString();
                   string[] row = row1.Split('~');
                    // The comparison is exact and case-sensitive. Any other status skips the mail
                    // and leaves dsLogin empty until the status is copied below.
                    if (row[0] == "success")
                    {
                        string UserName = row[4];
                        string PassWord = row[3];
                        string sEmailID = row[2];
                        // An empty password segment sends nothing, so dsLogin stays empty and only
                        // the account status is returned.
                        if (PassWord != null && PassWord != "")
                        {
                            // The mail goes to the email segment of the result, not to the EmailId
                            // argument. It uses the MailBodyClient overload that takes a name, an
                            // address and a password.
                            string ReturnV = MailBodyClient(UserName, sEmailID, PassWord);
                            if (ReturnV == "success")
                            {
                                // "1" is only a marker: the block below replaces it with the
                                // status segment, so a sent mail shows as "success" in a
                                // one-column result.
                                dsLogin = "1";
                            }
                            else
                            {
                                dsLogin = "0";
                            }
                        }
                    }

                }
            }

        }
        catch (Exception)
        {
            // If the lookup or the mail throws, this row is set, and the Columns.Count checks
            // below keep it from being replaced.
            dsLogin = "-1";
            dtblLogin.Columns.Add("success");
            DataRow dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row2 = null;
        // A failed mail ("0") stands over the account's status; an error ("-1") has its row already.
        if (dsLogin != "0" && dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            // Example: a cell starting "success~" with the mail sent gives dsLogin "1" above, then
            // "success" here. If the mail failed, dsLogin is "0", this block is skipped, and "0"
            // is what gets reported.
            string[] USERMASTER = (dsLoginDetail.Rows[0][0].ToString()).Split('~');
            dsLogin = USERMASTER[0];
        }
        // Requiring dtblLogin to have no columns means the error row from the catch is never
        // overwritten, even when dsLoginDetail already holds rows because the mail step threw.
        if (dsLoginDetail.Columns.Count == 1 && dtblLogin.Columns.Count == 0)
        {
            dtblLogin.Columns.Add("success");
            DataRow dr = dtblLogin.NewRow();
            dr[0] = dsLogin;
            dtblLogin.Rows.Add(dr);
        }
        else if (dtblLogin.Columns.Count == 0 && dsLoginDetail != null && dsLoginDetail.Rows.Count > 0)
        {
            // Results with more than one column pass through whole, and the mail outcome is then
            // not part of the response.
            dtblLogin = dsLoginDetail;
        }
        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row2 = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row2.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row2);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    /// <summary>
    /// Fills the forgot-password template with the user name, email and password, then sends it to
    /// that email through Connection.SendEmail with the ForgotpasswordUser setting as subject. It
    /// returns SendEmail's result unchanged; ForgotPassword treats only "success" as sent.
    /// </summary>
    private string MailBodyClient(string Name, string Email, string Pass)
    {
        Connection objConnection = new Connection();
        string strSubjectAdmin = ConfigurationManager.AppSettings["ForgotpasswordUser"];
        StringBuilder strMailBody = new StringBuilder();
        // The StringBuilder created above is replaced by the one ReadHtmlFile returns. The path
        // has no leading "~/", so MapPath resolves it relative to the current request's directory.
        strMailBody = objConnection.ReadHtmlFile(Server.MapPath("Template/ForgotPasswordUser.htm"));
        // StringBuilder.Replace changes every occurrence of each placeholder in place.
        strMailBody.Replace("#UserName#", Name);
        strMailBody.Replace("#UserId#", Email);
        strMailBody.Replace("#Password#", Pass);
        string strReturn = objConnection.SendEmail(Email, strMailBody.ToString(), strSubjectAdmin);
        return strReturn;
    }
    #endregion

    #region EnquirySendMail_Request
    /// <summary>
    /// Mails an enquiry to the configured admin address and, only if that succeeded, sends a
    /// thank-you mail to the enquirer. The single "success" value is "1" only when both mails went
    /// out, and "0" otherwise.
    /// </summary>
    [WebMethod(Description = "Failure=0,Success=1")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void SendEnquiryMail(string Name, string Address, string MobileNo, string EmailId, string Enquiry)
    {
        StringBuilder strMailBody = new StringBuilder();
        // Uses this class's static ReadHtmlFile rather than Connection's. It swallows read errors,
        // so a missing template gives an empty body instead of an exception.
        strMailBody = ReadHtmlFile(Server.MapPath("Template/EnquiryTemplate.html"));
        // Each field is HTML-encoded before substitution, so markup typed into the form appears as
        // text in the mail.
        strMailBody.Replace("#Name#", HttpUtility.HtmlEncode(Name));
        strMailBody.Replace("#Address#", HttpUtility.HtmlEncode(Address));
        strMailBody.Replace("#MobileNo#", HttpUtility.HtmlEncode(MobileNo));
        strMailBody.Replace("#EmailId#", HttpUtility.HtmlEncode(EmailId));
        strMailBody.Replace("#Enquiry#", HttpUtility.HtmlEncode(Enquiry));
        string sMsg = "";
        try
        {
            MailMessage strMailMessage = new MailMessage();
            // Recipient, sender, subject, SMTP host, port and credentials all come from
            // appSettings. A missing address or host entry throws inside the try and is reported
            // as "0".
            strMailMessage.To.Add(ConfigurationManager.AppSettings["AdminAddress"]);
            MailAddress strMailAddress = new MailAddress(ConfigurationManager.AppSettings["FromAddress"]);
            strMailMessage.From = strMailAddress;
            strMailMessage.Subject = ConfigurationManager.AppSettings["Enquiry"];

            // The body is attached only as a text/html alternate view, with no Body set. The null
            // encoding leaves the choice to the framework.
            AlternateView plainView = AlternateView.CreateAlternateViewFromString(strMailBody.ToString(), null, "text/html");

            strMailMessage.AlternateViews.Add(plainView);

            SmtpClient strSMTP1 = new SmtpClient(ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(ConfigurationManager.AppSettings["PortNo"]));
            NetworkCredential strCredential1 = new NetworkCredential(ConfigurationManager.AppSettings["SMTPUserName"], ConfigurationManager.AppSettings["SMTPPassword"]);


            strSMTP1.Credentials = strCredential1;
            // The using statements dispose both the client and the message after Send, whether it
            // returns or throws.
            using (strSMTP1)
            using (strMailMessage)
            {
                strSMTP1.Send(strMailMessage);
            }
            // Reached only when Send returned without throwing.
            sMsg = "1";
        }
        catch (Exception)
        {
            sMsg = "0";

        }
        // A failed admin mail stays "0" and the enquirer is not mailed. After a sent admin mail,
        // the result becomes whatever the thank-you mail returns, so an unparsable enquirer
        // address turns the overall answer into "0".
        if (sMsg == "0")
        {
            sMsg = "0";
        }
        else if (sMsg == "1")
        {
            sMsg = "1";
            sMsg = SendthanksEnquiryMailtoclient(Name, EmailId);
        }
        // The answer is built as one row with a single "success" column; this method has no "-1"
        // case.
        DataTable dtblLogin = new DataTable();
        dtblLogin.Columns.Add("success");
        DataRow dr = dtblLogin.NewRow();
        dr[0] = sMsg;
        dtblLogin.Rows.Add(dr);
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        foreach (DataRow dtrow in dtblLogin.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblLogin.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        {
            var serializer = new JavaScriptSerializer();
            Context.Response.ContentType = "application/json; charset=utf-8";
            Context.Response.Write(serializer.Serialize(new { Result = rows }));
        }

    }
    /// <summary>
    /// Sends the ThanksForEnquiry template to the enquirer with only #Name# filled in, using the
    /// same appSettings SMTP values as the admin mail. It returns "1" when Send completes and "0"
    /// on any exception, including an EmailId that MailAddressCollection cannot parse.
    /// </summary>
    public string SendthanksEnquiryMailtoclient(string Name, string EmailId)
    {
        StringBuilder strMailBody = new StringBuilder();
        strMailBody = ReadHtmlFile(Server.MapPath("Template/ThanksForEnquiry.html"));
        strMailBody.Replace("#Name#", HttpUtility.HtmlEncode(Name));

        string sMsg = "";
        try
        {
            MailMessage strMailMessage = new MailMessage();
            strMailMessage.To.Add(EmailId);
            MailAddress strMailAddress = new MailAddress(ConfigurationManager.AppSettings["FromAddress"]);
            strMailMessage.From = strMailAddress;
            strMailMessage.Subject = ConfigurationManager.AppSettings["ThanksForEnquiry"];

            AlternateView plainView = AlternateView.CreateAlternateViewFromString(strMailBody.ToString(), null, "text/html");

            strMailMessage.AlternateViews.Add(plainView);

            SmtpClient strSMTP1 = new SmtpClient(ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(ConfigurationManager.AppSettings["PortNo"]));
            NetworkCredential strCredential1 = new NetworkCredential(ConfigurationManager.AppSettings["SMTPUserName"], ConfigurationManager.AppSettings["SMTPPassword"]);

            strSMTP1.Credentials = strCredential1;
            using (strSMTP1)
            using (strMailMessage)
            {
                strSMTP1.Send(strMailMessage);
            }
            sMsg = "1";
        }
        catch (Exception)
        {
            sMsg = "0";
        }
        return sMsg;
    }
    /// <summary>
    /// Reads a file line by line into a StringBuilder. Line breaks are dropped, so the lines
    /// "&lt;p&gt;a" and "b&lt;/p&gt;" become "&lt;p&gt;ab&lt;/p&gt;", and words split across lines
    /// run together. Any exception, such as a missing file, is swallowed, and whatever was read so
    /// far is returned, possibly empty.
    /// </summary>
    public static StringBuilder ReadHtmlFile(string htmlFileNameWithPath)
    {
        StringBuilder sb = new StringBuilder();
        try
        {
            using (StreamReader sr = new StreamReader(htmlFileNameWithPath))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    sb.Append(line);
                }
            }
        }
        catch
        {
        }
        return sb;
    }
    #endregion

    #region New_Arrival_Product_Request
    /// <summary>
    /// Returns the first table from MasterProduct_Details called with operation "SELECTED", five
    /// "0" numeric slots and every other slot blank. No request input reaches the call.
    /// </summary>
    [WebMethod(Description = "Get New Arrival Product")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void NewArrivalProduct()
    {

        var serializer = new JavaScriptSerializer();
        Cls_Product objProductDetails = new Cls_Product();
        string dsProduct = "";
        DataSet dsProduct_Details = new DataSet();
        DataTable dtblProduct = new DataTable();
        DataTable dsProductDetail = new DataTable();
        DataRow dr;
        try
        {
            dsProduct_Details = objProductDetails.MasterProduct_Details(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "0", "0", "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTED");

        }
        catch (Exception)
        {
            dsProduct = "-1";
            dtblProduct.Columns.Add("success");
            dr = dtblProduct.NewRow();
            dr[0] = dsProduct;
            dtblProduct.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // Error and empty handling match the account methods: a "-1" row on exception, and an
        // empty Result when table 0 has no rows.
        if (dsProduct_Details.Tables.Count > 0 && dsProduct_Details.Tables[0].Rows.Count > 0)
        {
            dsProductDetail = dsProduct_Details.Tables[0];
        }
        if (dsProductDetail != null && dsProductDetail.Rows.Count > 0)
        {
            dsProduct = dsProductDetail.Rows[0][0].ToString();
            dtblProduct = dsProductDetail;
        }

        foreach (DataRow dtrow in dtblProduct.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblProduct.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region View_All_Product_Request
    /// <summary>
    /// Pages through products for category CID and sub-category SCID. It passes pageIndex, pageSize
    /// and the caller's Latitude and Longitude as strings to WS_SP_Product_Details with operation
    /// "SELECTPRODUCT", and returns the second result table, index 1.
    /// </summary>
    [WebMethod(Description = "View All Product")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void ViewAllProduct(string CID, string SCID, string pageIndex, string pageSize, string Latitude, string Longitude)
    {

        var serializer = new JavaScriptSerializer();
        Cls_Product objProductDetails = new Cls_Product();
        string dsProduct = "";
        DataSet dsProduct_Details = new DataSet();
        DataTable dtblProduct = new DataTable();
        DataTable dsProductDetail = new DataTable();
        DataRow dr;
        try
        {
            dsProduct_Details = objProductDetails.WS_SP_Product_Details(string.Empty, CID, SCID, pageIndex, pageSize, Latitude, Longitude, "SELECTPRODUCT");

        }
        catch (Exception)
        {
            dsProduct = "-1";
            dtblProduct.Columns.Add("success");
            dr = dtblProduct.NewRow();
            dr[0] = dsProduct;
            dtblProduct.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // On the error path the DataSet is still the empty one created above, so the Count test
        // ends the condition before Tables[1] is read. On success, table 1 is used, not table 0.
        if (dsProduct_Details.Tables.Count > 0 && dsProduct_Details.Tables[1].Rows.Count > 0)
        {
            dsProductDetail = dsProduct_Details.Tables[1];
        }
        if (dsProductDetail != null && dsProductDetail.Rows.Count > 0)
        {
            dsProduct = dsProductDetail.Rows[0][0].ToString();
            dtblProduct = dsProductDetail;
        }

        foreach (DataRow dtrow in dtblProduct.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblProduct.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region View_ProductForSpacificCategory_Request
    /// <summary>
    /// Same call as ViewAllProduct, but with operation "CATEGORYPRODUCT" and blank coordinates. Its
    /// rows come from the third result table, index 2.
    /// </summary>
    [WebMethod(Description = "View Product For Spacific Category")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void ViewCategoryWiseProduct(string CID, string SCID, string pageIndex, string pageSize)
    {

        var serializer = new JavaScriptSerializer();
        Cls_Product objProductDetails = new Cls_Product();
        string dsProduct = "";
        DataSet dsProduct_Details = new DataSet();
        DataTable dtblProduct = new DataTable();
        DataTable dsProductDetail = new DataTable();
        DataRow dr;
        try
        {
            dsProduct_Details = objProductDetails.WS_SP_Product_Details(string.Empty, CID,SCID, pageIndex, pageSize, string.Empty, string.Empty, "CATEGORYPRODUCT");

        }
        catch (Exception)
        {
            dsProduct = "-1";
            dtblProduct.Columns.Add("success");
            dr = dtblProduct.NewRow();
            dr[0] = dsProduct;
            dtblProduct.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        // Tables[2] is read whenever at least one table exists, so for this operation the response
        // is taken from the third table.
        if (dsProduct_Details.Tables.Count > 0 && dsProduct_Details.Tables[2].Rows.Count > 0)
        {
            dsProductDetail = dsProduct_Details.Tables[2];
        }
        if (dsProductDetail != null && dsProductDetail.Rows.Count > 0)
        {
            dsProduct = dsProductDetail.Rows[0][0].ToString();
            dtblProduct = dsProductDetail;
        }

        foreach (DataRow dtrow in dtblProduct.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblProduct.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region View_Sub_Category_Request
    /// <summary>
    /// Lists the sub-categories of category CID through operation "SELECTSUBCATEGORY". Unlike the
    /// product lists, it reads result table 0 and takes no paging values.
    /// </summary>
    [WebMethod(Description = "View Sub Category")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void ViewSubCategory(string CID)
    {

        var serializer = new JavaScriptSerializer();
        Cls_Product objProductDetails = new Cls_Product();
        string dsProduct = "";
        DataSet dsProduct_Details = new DataSet();
        DataTable dtblProduct = new DataTable();
        DataTable dsProductDetail = new DataTable();
        DataRow dr;
        try
        {
            dsProduct_Details = objProductDetails.WS_SP_Product_Details(string.Empty, CID, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECTSUBCATEGORY");

        }
        catch (Exception)
        {
            dsProduct = "-1";
            dtblProduct.Columns.Add("success");
            dr = dtblProduct.NewRow();
            dr[0] = dsProduct;
            dtblProduct.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        if (dsProduct_Details.Tables.Count > 0 && dsProduct_Details.Tables[0].Rows.Count > 0)
        {
            dsProductDetail = dsProduct_Details.Tables[0];
        }
        if (dsProductDetail != null && dsProductDetail.Rows.Count > 0)
        {
            dsProduct = dsProductDetail.Rows[0][0].ToString();
            dtblProduct = dsProductDetail;
        }

        foreach (DataRow dtrow in dtblProduct.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblProduct.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region Save_Order_Details_Request
    /// <summary>
    /// Saves an order for payment method "1" or "2" and records the gateway response fields. It
    /// then updates the order's status from that response, mails the admin and the customer, and
    /// returns the saved order's details. Both branches do the same steps; any other paymentmethod
    /// value skips saving, leaving dsOrder empty and Result an empty array.
    /// </summary>
    [WebMethod(Description = "SaveOrderDetails;Currency=0;paymentmethod=2=>5% Advance Online Payment;1=>Full Advance Online Payment (Credit Card / Debit Card / Net Banking)")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void SaveOrderDetails(string Firstname, string lastname, string Address, string Phone, string EmailId, string State, string City, string Zip, string Currency, string deliveryfname, string deliverylname, string deliveryaddress, string deliveryphone, string deliveryemail, string deliverystate, string deliverycity, string deliveryzip, string Comment, string paymentmethod, string grandtotal, string gatewayresponse, string paymentstatus, string Productid, string Quantity, string Price, string ShippingCharge, string Country, string AlterContactNo, string discount)
    {
        ClsClientOrderList objOrderdetails = new ClsClientOrderList();
        var serializer = new JavaScriptSerializer();
        DataTable dtblOrder = new DataTable();
        DataTable dsOrderDetail = new DataTable();
        string strUpdateorder = string.Empty;
        DataSet dsOrder = new DataSet();
        NameValueCollection ResponseFields;
        // Per the labels used in the order mails, "1" is full advance payment and "2" is a 5%
        // advance.
        if (paymentmethod == "1")
        {
            try
            {
                // Turning "?cy=" into "&amp;currency=" makes the currency its own pair. For
                // example, "x=1?cy=2" becomes "x=1&amp;currency=2", which splits into "x=1" and
                // "amp;currency=2", giving key "amp;currency" with value "2".
                gatewayresponse = gatewayresponse.Replace("?cy=", "&amp;currency=");
                ResponseFields = new NameValueCollection();
                // Each piece is split on '=' and only the text between the first and second '=' is
                // kept as the value, so "k=a=b" stores "a"; pieces with no '=' are dropped.
                // NameValueCollection joins repeated keys under one entry, so positions count
                // distinct keys in first-seen order.
                string[] keyPairs = gatewayresponse.Split('&');
                foreach (string pair in keyPairs)
                {
                    string[] parts = pair.Split('=');
                    if (parts.Length > 1) // remove empty keys
                    {
                        string key = parts[0].Trim();
                        string value = parts[1].Trim();
                        ResponseFields.Add(key, value);
                    }
                }
                // Fields the gateway left out are read as empty.
                for (int i = ResponseFields.Count; i < 42; i++)
                {
                    // The FIELD_n keys raise Count to 42 so indexes 0 to 41 below exist; with 5
                    // parsed keys, FIELD_5 through FIELD_41 are added. With 42 or more keys
                    // nothing is added, and keys past index 41 are never read.
                    ResponseFields.Add("FIELD_" + i, string.Empty);
                }
                // The order is saved first, because the transaction record and status update below
                // need the key it returns. Several slots are fixed literals: "0" in the first and
                // twentieth slots, and "1" before the "Insert" operation.
                dsOrder = objOrderdetails.SaveOrderDetails("0", Firstname, Address, Phone, EmailId, Comment, string.Empty, City, Zip, Currency, State, lastname, deliveryfname, deliverylname, deliveryaddress, deliveryphone, deliveryemail, deliverycity, deliveryzip, "0", deliverystate, paymentmethod, grandtotal, gatewayresponse, paymentstatus, Productid, Quantity, Price, ShippingCharge, Country, AlterContactNo, discount, "1", "Insert");
                // The first cell is '~'-separated. Segment 2 is the key passed to the transaction
                // and status calls, while segments 3 and up feed the JSON built after the
                // branches.
                string strUpdateorder1 = dsOrder.Tables[0].Rows[0][0].ToString();
                string[] OrderMaster = strUpdateorder1.Split('~');
                strUpdateorder = OrderMaster[2];

                #region Save Transaction Response
                TransactionResponse objTransResponse = new TransactionResponse();
                string AUTH_CODE = string.Empty;
                // Fields are read by position, not by name, so the gateway's key order decides
                // what lands in TransactionID (0), STATUS_MESG (3) and ORDER_ID (10).
                string TransactionID = ResponseFields[0];
                string FIELD_1 = ResponseFields[1];
                string FIELD_2 = ResponseFields[2];
                string STATUS_MESG = ResponseFields[3];
                string FIELD_4 = ResponseFields[4];
                string FIELD_5 = ResponseFields[5];
                string FIELD_6 = ResponseFields[6];
                string FIELD_7 = ResponseFields[7];
                string FIELD_8 = ResponseFields[8];
                string FIELD_9 = ResponseFields[9];
                string ORDER_ID = ResponseFields[10];
                string FIELD_11 = ResponseFields[11];
                string FIELD_12 = ResponseFields[12];
                string FIELD_13 = ResponseFields[13];
                string FIELD_14 = ResponseFields[14];
                string FIELD_15 = ResponseFields[15];
                string FIELD_16 = ResponseFields[16];
                string FIELD_17 = ResponseFields[17];
                string FIELD_18 = ResponseFields[18];
                string FIELD_19 = ResponseFields[19];
                string FIELD_20 = ResponseFields[20];
                string FIELD_21 = ResponseFields[21];
                string FIELD_22 = ResponseFields[22];
                string FIELD_23 = ResponseFields[23];
                string FIELD_24 = ResponseFields[24];
                string FIELD_25 = ResponseFields[25];
                string FIELD_26 = ResponseFields[26];
                string FIELD_27 = ResponseFields[27];
                string FIELD_28 = ResponseFields[28];
                string FIELD_29 = ResponseFields[29];
                string FIELD_30 = ResponseFields[30];
                string FIELD_31 = ResponseFields[31];
                string FIELD_32 = ResponseFields[32];
                string FIELD_33 = ResponseFields[33];
                string FIELD_34 = ResponseFields[34];
                string FIELD_35 = ResponseFields[35];
                string FIELD_36 = ResponseFields[36];
                string FIELD_37 = ResponseFields[37];
                string FIELD_38 = ResponseFields[38];
                string FIELD_39 = ResponseFields[39];
                string FIELD_40 = ResponseFields[40];
                string FIELD_41 = ResponseFields[41];
                // Stores all 42 positional values against the saved order, with an empty
                // AUTH_CODE, flag "1" and operation "INSERT".
                objTransResponse.TR_Transaction_Response(
                 AUTH_CODE,
                 strUpdateorder,
                 TransactionID,
                 FIELD_1,
                 FIELD_2,
                 STATUS_MESG,
                 FIELD_4,
                 FIELD_5,
                 FIELD_6,
                 FIELD_7,
                 FIELD_8,
                 FIELD_9,
                 ORDER_ID,
                 FIELD_11,
                 FIELD_12,
                 FIELD_13,
                 FIELD_14,
                 FIELD_15,
                 FIELD_16,
                 FIELD_17,
                 FIELD_18,
                 FIELD_19,
                 FIELD_20,
                 FIELD_21,
                 FIELD_22,
                 FIELD_23,
                 FIELD_24,
                 FIELD_25,
                 FIELD_26,
                 FIELD_27,
                 FIELD_28,
                 FIELD_29,
                 FIELD_30,
                 FIELD_31,
                 FIELD_32,
                 FIELD_33,
                 FIELD_34,
                 FIELD_35,
                 FIELD_36,
                 FIELD_37,
                 FIELD_38,
                 FIELD_39,
                 FIELD_40,
                 FIELD_41,
                 "1",
                 "INSERT");

                // The status flag is "0" only when STATUS_MESG is "success" in any letter case.
                // Anything else gives "1", including an empty padded field when the response had
                // three or fewer keys.
                string ResponseStatus = "0";
                if (STATUS_MESG.ToUpper() != "SUCCESS")
                {
                    ResponseStatus = "1";
                }
                CLSProduct objproduct = new CLSProduct();
                // Writes the gateway status text, the flag and ORDER_ID against the saved order
                // with operation "UpdateClientOrderList".
                objproduct.Master_Details(strUpdateorder, STATUS_MESG, ResponseStatus, ORDER_ID, string.Empty, string.Empty, "UpdateClientOrderList");

                #endregion
            }
            catch (Exception)
            {
                // This "-1" row reaches the client only when the save itself failed. If a later
                // step threw, dsOrder already holds the saved result, and the detail table built
                // below replaces this row.
                strUpdateorder = "-1";
                dtblOrder.Columns.Add("success");
                DataRow dr = dtblOrder.NewRow();
                dr[0] = strUpdateorder;
                dtblOrder.Rows.Add(dr);

            }
        }
        // Same steps as the full-payment branch, writing to the same dsOrder and strUpdateorder;
        // only one branch can match a given paymentmethod.
        if (paymentmethod == "2")
        {
            try
            {
                gatewayresponse = gatewayresponse.Replace("?cy=", "&amp;currency=");
                NameValueCollection ResponseFieldsRes = new NameValueCollection();
                string[] keyPairs = gatewayresponse.Split('&');

                foreach (string pair in keyPairs)
                {
                    string[] parts = pair.Split('=');
                    if (parts.Length > 1) // remove empty keys
                    {
                        string key = parts[0].Trim();
                        string value = parts[1].Trim();
                        ResponseFieldsRes.Add(key, value);
                    }
                }
                // Fields the gateway left out are read as empty.
                for (int i = ResponseFieldsRes.Count; i < 42; i++)
                {
                    ResponseFieldsRes.Add("FIELD_" + i, string.Empty);
                }

                #region  databaseinsert
                // Saved with the same fixed slots as the other branch; only the paymentmethod
                // value passed on differs.
                dsOrder = objOrderdetails.SaveOrderDetails("0", Firstname, Address, Phone, EmailId, Comment, string.Empty, City, Zip, Currency, State, lastname, deliveryfname, deliverylname, deliveryaddress, deliveryphone, deliveryemail, deliverycity, deliveryzip, "0", deliverystate, paymentmethod, grandtotal, gatewayresponse, paymentstatus, Productid, Quantity, Price, ShippingCharge, Country, AlterContactNo, discount, "1", "Insert");
                string strUpdateorder1 = dsOrder.Tables[0].Rows[0][0].ToString();
                string[] OrderMaster = strUpdateorder1.Split('~');
                strUpdateorder = OrderMaster[2];

                #region Save Transaction Response

                TransactionResponse objTransResponse = new TransactionResponse();
                string AUTH_CODE = string.Empty;
                // Positions 0, 3 and 10 again supply the transaction id, the status text and the
                // gateway order id.
                string TransactionID = ResponseFieldsRes[0];
                string FIELD_1 = ResponseFieldsRes[1];
                string FIELD_2 = ResponseFieldsRes[2];
                string STATUS_MESG = ResponseFieldsRes[3];
                string FIELD_4 = ResponseFieldsRes[4];
                string FIELD_5 = ResponseFieldsRes[5];
                string FIELD_6 = ResponseFieldsRes[6];
                string FIELD_7 = ResponseFieldsRes[7];
                string FIELD_8 = ResponseFieldsRes[8];
                string FIELD_9 = ResponseFieldsRes[9];
                string ORDER_ID = ResponseFieldsRes[10];
                string FIELD_11 = ResponseFieldsRes[11];
                string FIELD_12 = ResponseFieldsRes[12];
                string FIELD_13 = ResponseFieldsRes[13];
                string FIELD_14 = ResponseFieldsRes[14];
                string FIELD_15 = ResponseFieldsRes[15];
                string FIELD_16 = ResponseFieldsRes[16];
                string FIELD_17 = ResponseFieldsRes[17];
                string FIELD_18 = ResponseFieldsRes[18];
                string FIELD_19 = ResponseFieldsRes[19];
                string FIELD_20 = ResponseFieldsRes[20];
                string FIELD_21 = ResponseFieldsRes[21];
                string FIELD_22 = ResponseFieldsRes[22];
                string FIELD_23 = ResponseFieldsRes[23];
                string FIELD_24 = ResponseFieldsRes[24];
                string FIELD_25 = ResponseFieldsRes[25];
                string FIELD_26 = ResponseFieldsRes[26];
                string FIELD_27 = ResponseFieldsRes[27];
                string FIELD_28 = ResponseFieldsRes[28];
                string FIELD_29 = ResponseFieldsRes[29];
                string FIELD_30 = ResponseFieldsRes[30];
                string FIELD_31 = ResponseFieldsRes[31];
                string FIELD_32 = ResponseFieldsRes[32];
                string FIELD_33 = ResponseFieldsRes[33];
                string FIELD_34 = ResponseFieldsRes[34];
                string FIELD_35 = ResponseFieldsRes[35];
                string FIELD_36 = ResponseFieldsRes[36];
                string FIELD_37 = ResponseFieldsRes[37];
                string FIELD_38 = ResponseFieldsRes[38];
                string FIELD_39 = ResponseFieldsRes[39];
                string FIELD_40 = ResponseFieldsRes[40];
                string FIELD_41 = ResponseFieldsRes[41];

                objTransResponse.TR_Transaction_Response(
                 AUTH_CODE,
                 strUpdateorder,
                 TransactionID,
                 FIELD_1,
                 FIELD_2,
                 STATUS_MESG,
                 FIELD_4,
                 FIELD_5,
                 FIELD_6,
                 FIELD_7,
                 FIELD_8,
                 FIELD_9,
                 ORDER_ID,
                 FIELD_11,
                 FIELD_12,
                 FIELD_13,
                 FIELD_14,
                 FIELD_15,
                 FIELD_16,
                 FIELD_17,
                 FIELD_18,
                 FIELD_19,
                 FIELD_20,
                 FIELD_21,
                 FIELD_22,
                 FIELD_23,
                 FIELD_24,
                 FIELD_25,
                 FIELD_26,
                 FIELD_27,
                 FIELD_28,
                 FIELD_29,
                 FIELD_30,
                 FIELD_31,
                 FIELD_32,
                 FIELD_33,
                 FIELD_34,
                 FIELD_35,
                 FIELD_36,
                 FIELD_37,
                 FIELD_38,
                 FIELD_39,
                 FIELD_40,
                 FIELD_41,
                 "1",
                 "INSERT");

                // Flag "0" for "SUCCESS" in any letter case and "1" otherwise, as in the
                // full-payment branch.
                string ResponseStatusp1 = "0";
                if (STATUS_MESG.ToUpper() != "SUCCESS")
                {
                    ResponseStatusp1 = "1";
                }
                CLSProduct objproduct = new CLSProduct();
                objproduct.Master_Details(strUpdateorder, STATUS_MESG, ResponseStatusp1, ORDER_ID, string.Empty, string.Empty, "UpdateClientOrderList");

                #endregion

                #endregion
            }
            catch (Exception)
            {
                // Same error row as above, and likewise replaced when dsOrder was filled before
                // the failure.
                strUpdateorder = "-1";
                dtblOrder.Columns.Add("success");
                DataRow dr = dtblOrder.NewRow();
                dr[0] = strUpdateorder;
                dtblOrder.Rows.Add(dr);
            }
        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;

        // Runs whenever the save returned a row, whatever happened later in the try. The first
        // cell must hold at least 24 '~' segments: 0 is the status, 1 and 2 are skipped, and 3 to
        // 23 map in order to orderid through discount.
        if (dsOrder != null && dsOrder.Tables.Count > 0 && dsOrder.Tables[0].Rows.Count > 0)
        {
            string[] OrderMaster = (dsOrder.Tables[0].Rows[0][0].ToString()).Split('~');
            dsOrderDetail.Columns.Add("success");
            dsOrderDetail.Columns.Add("orderid");
            dsOrderDetail.Columns.Add("date");
            dsOrderDetail.Columns.Add("paymethod");
            dsOrderDetail.Columns.Add("shippingName");
            dsOrderDetail.Columns.Add("shippingAddress");
            dsOrderDetail.Columns.Add("shippingContactNo");
            dsOrderDetail.Columns.Add("shippingEmailId");
            dsOrderDetail.Columns.Add("shippingState");
            dsOrderDetail.Columns.Add("shippingCity");
            dsOrderDetail.Columns.Add("shippingZip");
            dsOrderDetail.Columns.Add("billingName");
            dsOrderDetail.Columns.Add("billingAddress");
            dsOrderDetail.Columns.Add("billingContactNo");
            dsOrderDetail.Columns.Add("billingEmailId");
            dsOrderDetail.Columns.Add("billingState");
            dsOrderDetail.Columns.Add("billingCity");
            dsOrderDetail.Columns.Add("billingZip");

            dsOrderDetail.Columns.Add("ShippingCharge");
            dsOrderDetail.Columns.Add("Country");
            dsOrderDetail.Columns.Add("AlterContactNo");
            dsOrderDetail.Columns.Add("discount");
            DataRow dr = dsOrderDetail.NewRow();
            dr["success"] = OrderMaster[0];
            dr["orderid"] = OrderMaster[3];
            dr["date"] = OrderMaster[4];
            dr["paymethod"] = OrderMaster[5];
            dr["shippingName"] = OrderMaster[6];
            dr["shippingAddress"] = OrderMaster[7];
            dr["shippingContactNo"] = OrderMaster[8];
            dr["shippingEmailId"] = OrderMaster[9];
            dr["shippingState"] = OrderMaster[10];
            dr["shippingCity"] = OrderMaster[11];
            dr["shippingZip"] = OrderMaster[12];
            dr["billingName"] = OrderMaster[13];
            dr["billingAddress"] = OrderMaster[14];
            dr["billingContactNo"] = OrderMaster[15];
            dr["billingEmailId"] = OrderMaster[16];
            dr["billingState"] = OrderMaster[17];
            dr["billingCity"] = OrderMaster[18];
            dr["billingZip"] = OrderMaster[19];

            dr["ShippingCharge"] = OrderMaster[20];
            dr["Country"] = OrderMaster[21];
            dr["AlterContactNo"] = OrderMaster[22];
            dr["discount"] = OrderMaster[23];

            dsOrderDetail.Rows.Add(dr);
            // AcceptChanges marks the new row unchanged; this row is what the JSON below returns
            // in place of any error row.
            dsOrderDetail.AcceptChanges();


            // Table 1 holds the ordered products, and the mail step runs only when it has rows.
            if (dsOrder.Tables[1].Rows.Count > 0)
            {
                string Mydate = OrderMaster[4];
                string orderid = OrderMaster[3];

                DataSet myds = new DataSet();
                // myds refers to the same DataSet as dsOrder, not a copy, so the price cleaning
                // below edits dsOrder's table 1 in place.
                myds = dsOrder;
                string html = "";
                for (var i = 0; i < myds.Tables[1].Rows.Count; i++)
                {
                    // Removes "Rs" and "$" so the price can be parsed as a number: "Rs250" becomes
                    // "250".
                    string t = myds.Tables[1].Rows[i]["PPrice"].ToString();
                    t = t.Replace("Rs", "");
                    t = t.Replace("$", "");

                    myds.Tables[1].Rows[i]["PPrice"] = t;
                }
                myds.AcceptChanges();


                // The product table is built as an HTML string, one row per product, and later
                // placed into the #data# placeholder of both order mails.
                html = "<Table  style='margin-top: 0px !important; font-size: 14px !important; width: 100%; font-family: latoregular !important; border-collapse: collapse;' cellspacing='0' cellpadding='0'><colgroup><col width='60%'/><col width='10%'/><col width='10%'/><col width='10%'/> </colgroup> <tr><td  class='head'>Product</td><td class='head'style='text-align: right;'>Quantity</td><td class='head' style='text-align: right;'>Price</td><td class='head' style='text-align: right;'>Sub-Total</td></tr>";
                string foot = "";
                foot = "</Table>";
                for (var i = 0; i < myds.Tables[1].Rows.Count; i++)
                {
                    string name = myds.Tables[1].Rows[i]["ProductName"].ToString();
                    string quan = myds.Tables[1].Rows[i]["quantity"].ToString();
                    string PPrice = myds.Tables[1].Rows[i]["PPrice"].ToString();
                    // The sub-total is price times quantity, formatted to two decimals: PPrice
                    // "250" and quantity "3" give "750.00".
                    Double d = Convert.ToDouble(PPrice);
                    Double d1 = Convert.ToDouble(quan);
                    Double v = d * d1;

                    html = html + "<tr><td style='text-align: left; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + name + "</td><td style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + quan + "</td><td  style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + PPrice + "</td><td   style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + v.ToString("0.00") + "</td></tr>";
                }
                html = html + foot;

                // Table 2 holds the contact row that the mail methods read by column name; mails
                // are sent only when it has rows.
                if (dsOrder.Tables.Count > 1)
                {
                    if (dsOrder.Tables[2].Rows.Count > 0)
                    {
                        DataTable dtEmail = new DataTable();
                        dtEmail = dsOrder.Tables[2];
                        // Both mails are sent before the response is written. An exception from
                        // sendemail is not caught here, so the JSON is then not written.
                        sendemail(orderid, Mydate, html, dtEmail, paymentmethod);
                    }
                }


            }
        }

        // Both the detail row and the catch's "-1" row can exist when a step after the save threw;
        // the detail row wins. With neither, Result is empty.
        if (dsOrderDetail != null && dsOrderDetail.Rows.Count > 0)
        {
            dtblOrder = dsOrderDetail;
        }

        foreach (DataRow dtrow in dtblOrder.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblOrder.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }

    /// <summary>
    /// Sends the admin order mail, then the customer one, passing the caller's address for the #ip#
    /// placeholder. That address is the HTTP_CLIENT_IP request parameter when present, otherwise
    /// UserHostAddress. If the admin mail throws, the customer mail is not attempted; a failure in
    /// the customer mail is rethrown to SaveOrderDetails.
    /// </summary>
    private void sendemail(string ordercode, string dateadded, string data, DataTable dt, string paymentmethod)
    {
        string Ip = System.Web.HttpContext.Current.Request.Params["HTTP_CLIENT_IP"] ?? System.Web.HttpContext.Current.Request.UserHostAddress;

        string Email = ConfigurationManager.AppSettings["AdminAddress"];
        MailBodyOrderDetails(Email, Ip, ordercode, dateadded, data, dt, paymentmethod);
        try
        {
            MailBodyClient(ordercode, dateadded, Ip, data, dt, paymentmethod);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Fills OrderDetailsApp.htm with the order id, date, payment label, IP, product HTML and
    /// seventeen fields from dt1's first row. It sends the result to Email through
    /// Connection.SendOrderEmail. dt1 must carry every column named below, or the read throws
    /// ArgumentException before anything is sent.
    /// </summary>
    private string MailBodyOrderDetails(string Email, string IP, string orderid, string dateadded, string data, DataTable dt1, string paymentmethod)
    {
        Connection objConnection = new Connection();
        string strSubjectAdmin = ConfigurationManager.AppSettings["OrderDetailsAdmin"];
        StringBuilder strMailBody = new StringBuilder();
        strMailBody = objConnection.ReadHtmlFile(Server.MapPath("~/Template/OrderDetailsApp.htm"));

        string phone = dt1.Rows[0]["OContactNo"].ToString();
        string email = dt1.Rows[0]["OEmailId"].ToString();
        string fname = dt1.Rows[0]["OName"].ToString();
        string lname = dt1.Rows[0]["OLname"].ToString();
        string state = dt1.Rows[0]["S_Name"].ToString();
        string city = dt1.Rows[0]["CITY"].ToString();
        string address = dt1.Rows[0]["OAddress"].ToString();
        string zip = dt1.Rows[0]["OZip"].ToString();

        string BDfname = dt1.Rows[0]["O_BDName"].ToString();
        string BDlname = dt1.Rows[0]["O_BDLName"].ToString();
        string BDaddress = dt1.Rows[0]["O_BDAddress"].ToString();
        string BDstate = dt1.Rows[0]["del_S_Name"].ToString();
        string BDcity = dt1.Rows[0]["Del_CITY"].ToString();
        string BDzip = dt1.Rows[0]["O_BDZip"].ToString();
        string ShippingCharge = dt1.Rows[0]["ShippingCharge"].ToString();
        string Country = dt1.Rows[0]["Country"].ToString();
        string AlterContactNo = dt1.Rows[0]["AlterContactNo"].ToString();
       

        string discount = dt1.Rows[0]["discount"].ToString();
        string gPayment = dt1.Rows[0]["grandtotal"].ToString();
        
        strMailBody.Replace("#orderid#", orderid);
        strMailBody.Replace("#dateadded#", dateadded);
        string sPayMethod = "";
        // Only "1" and "2" get a label; any other method replaces #payementmethod# with an empty
        // string.
        if (paymentmethod == "2")
        {
            sPayMethod = "5 % Advance Online Payment";
        }
        else if (paymentmethod == "1")
        {
            sPayMethod = "Full Advance Online Payment";
        }
        strMailBody.Replace("#payementmethod#", sPayMethod);
        strMailBody.Replace("#ip#", IP);
        strMailBody.Replace("#Phone#", phone);
        strMailBody.Replace("#Email#", email);
        strMailBody.Replace("#FName#", fname);
        strMailBody.Replace("#LName#", lname);
        strMailBody.Replace("#state#", state);
        strMailBody.Replace("#city#", city);
        strMailBody.Replace("#address#", address);
        strMailBody.Replace("#zip#", zip);
        strMailBody.Replace("#BDFName#", BDfname);
        strMailBody.Replace("#BDLName#", BDlname);
        strMailBody.Replace("#BDaddress#", BDaddress);
        strMailBody.Replace("#BDstate#", BDstate);
        strMailBody.Replace("#BDcity#", BDcity);
        strMailBody.Replace("#BDzip#", BDzip);
        strMailBody.Replace("#BDzip#", BDzip);
        strMailBody.Replace("#ShippingCharge#", ShippingCharge);
        strMailBody.Replace("#Country#", Country);
        strMailBody.Replace("#AlterContactNo#", AlterContactNo);
        // #data# receives the product table HTML built in SaveOrderDetails.
        strMailBody.Replace("#data#", data);
        
        strMailBody.Replace("#Discount#", discount);
        strMailBody.Replace("#GrandTotal#", gPayment);
       
        // The subject is the OrderDetailsAdmin setting followed directly by "Order Id:-  " and the
        // id, with no separator. A setting "New " and id "42" give "New Order Id:-  42".
        strSubjectAdmin = strSubjectAdmin + "Order Id:-  " + orderid;
        string strReturn = objConnection.SendOrderEmail(Email, strMailBody.ToString(), strSubjectAdmin);
        return strReturn;
    }

    /// <summary>
    /// Fills the template the same way as the admin mail, but from ClientOrderDetailsApp.htm with
    /// the OrderConfirm setting as subject prefix. It is sent through Connection.SendEmail to the
    /// OEmailId value in dt2, not to any address passed in.
    /// </summary>
    private string MailBodyClient(string orderid, string dateadded, string IP, string data, DataTable dt2, string paymentmethod)
    {
        Connection objConnection = new Connection();
        string strSubjectAdmin = ConfigurationManager.AppSettings["OrderConfirm"];
        StringBuilder strMailBody = new StringBuilder();
        strMailBody = objConnection.ReadHtmlFile(Server.MapPath("~/Template/ClientOrderDetailsApp.htm"));

        string phone = dt2.Rows[0]["OContactNo"].ToString();
        string email = dt2.Rows[0]["OEmailId"].ToString();
        string fname = dt2.Rows[0]["OName"].ToString();
        string lname = dt2.Rows[0]["OLname"].ToString();
        string state = dt2.Rows[0]["S_Name"].ToString();
        string city = dt2.Rows[0]["CITY"].ToString();
        string address = dt2.Rows[0]["OAddress"].ToString();
        string zip = dt2.Rows[0]["OZip"].ToString();

        string BDfname = dt2.Rows[0]["O_BDName"].ToString();
        string BDlname = dt2.Rows[0]["O_BDLName"].ToString();
        string BDaddress = dt2.Rows[0]["O_BDAddress"].ToString();
        string BDstate = dt2.Rows[0]["del_S_Name"].ToString();
        string BDcity = dt2.Rows[0]["Del_CITY"].ToString();
        string BDzip = dt2.Rows[0]["O_BDZip"].ToString();
        string ShippingCharge = dt2.Rows[0]["ShippingCharge"].ToString();
        string Country = dt2.Rows[0]["Country"].ToString();
        string AlterContactNo = dt2.Rows[0]["AlterContactNo"].ToString();

        string discount = dt2.Rows[0]["discount"].ToString();
        string gPayment = dt2.Rows[0]["grandtotal"].ToString();
        strMailBody.Replace("#orderid#", orderid);
        strMailBody.Replace("#dateadded#", dateadded);
        string sPayMethod = "";
        if (paymentmethod == "2")
        {
            // The customer label differs from the admin one only in spacing: it has two spaces
            // before the % sign.
            sPayMethod = "5  % Advance Online Payment";
        }
        else if (paymentmethod == "1")
        {
            sPayMethod = "Full Advance Online Payment";
        }
        strMailBody.Replace("#payementmethod#", sPayMethod);
        strMailBody.Replace("#ip#", IP);
        strMailBody.Replace("#Phone#", phone);
        strMailBody.Replace("#Email#", email);
        strMailBody.Replace("#FName#", fname);
        strMailBody.Replace("#LName#", lname);
        strMailBody.Replace("#state#", state);
        strMailBody.Replace("#city#", city);
        strMailBody.Replace("#address#", address);
        strMailBody.Replace("#zip#", zip);
        strMailBody.Replace("#Country#", Country);
        strMailBody.Replace("#AlterContactNo#", AlterContactNo);
        strMailBody.Replace("#BDFName#", BDfname);
        strMailBody.Replace("#BDLName#", BDlname);
        strMailBody.Replace("#BDaddress#", BDaddress);
        strMailBody.Replace("#BDstate#", BDstate);
        strMailBody.Replace("#BDcity#", BDcity);
        strMailBody.Replace("#BDzip#", BDzip);
        strMailBody.Replace("#data#", data);
        strMailBody.Replace("#Discount#", discount);
        strMailBody.Replace("#GrandTotal#", gPayment);
       
        strSubjectAdmin = strSubjectAdmin + "Order Id:-  " + orderid;
        // The recipient is the email stored with the order, read at the top of this method.
        string strReturn = objConnection.SendEmail(email, strMailBody.ToString(), strSubjectAdmin);
        return strReturn;
    }
    #endregion

    #region News_Event_Request
    /// <summary>
    /// Returns table 0 of NewsEvent_SaveUpdateEdit called with operation "SELECT" and all other
    /// slots blank.
    /// </summary>
    [WebMethod(Description = "News And Event")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void NewsAndEvent()
    {

        var serializer = new JavaScriptSerializer();
        Cls_NewsEvent objNewsEventDetails = new Cls_NewsEvent();
        string dsNewsEvent = "";
        DataSet dsNewsEvent_Details = new DataSet();
        DataTable dtblNewsEvent = new DataTable();
        DataTable dsNewsEventDetail = new DataTable();
        DataRow dr;
        try
        {
            dsNewsEvent_Details = objNewsEventDetails.NewsEvent_SaveUpdateEdit(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "SELECT");

        }
        catch (Exception)
        {
            dsNewsEvent = "-1";
            dtblNewsEvent.Columns.Add("success");
            dr = dtblNewsEvent.NewRow();
            dr[0] = dsNewsEvent;
            dtblNewsEvent.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        if (dsNewsEvent_Details.Tables.Count > 0 && dsNewsEvent_Details.Tables[0].Rows.Count > 0)
        {
            dsNewsEventDetail = dsNewsEvent_Details.Tables[0];
        }
        if (dsNewsEventDetail != null && dsNewsEventDetail.Rows.Count > 0)
        {
            dsNewsEvent = dsNewsEventDetail.Rows[0][0].ToString();
            dtblNewsEvent = dsNewsEventDetail;
        }

        foreach (DataRow dtrow in dtblNewsEvent.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblNewsEvent.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region State_City_Request
    /// <summary>
    /// Returns City_Details' first table for operation "State", with all other slots blank.
    /// </summary>
    [WebMethod(Description = "State")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void State()
    {

        var serializer = new JavaScriptSerializer();
        Cls_City objStateDetails = new Cls_City();
        string dsState = "";
        DataSet dsState_Details = new DataSet();
        DataTable dtblState = new DataTable();
        DataTable dsStateDetail = new DataTable();
        DataRow dr;
        try
        {
            dsState_Details = objStateDetails.City_Details(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "State");

        }
        catch (Exception)
        {
            dsState = "-1";
            dtblState.Columns.Add("success");
            dr = dtblState.NewRow();
            dr[0] = dsState;
            dtblState.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        if (dsState_Details.Tables.Count > 0 && dsState_Details.Tables[0].Rows.Count > 0)
        {
            dsStateDetail = dsState_Details.Tables[0];
        }
        if (dsStateDetail != null && dsStateDetail.Rows.Count > 0)
        {
            dsState = dsStateDetail.Rows[0][0].ToString();
            dtblState = dsStateDetail;
        }

        foreach (DataRow dtrow in dtblState.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblState.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }


    /// <summary>
    /// Returns the cities of one state: State_Id goes in the fourth slot of City_Details with
    /// operation "CITY", and table 0 is returned.
    /// </summary>
    [WebMethod(Description = "City")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void City(string State_Id)
    {

        var serializer = new JavaScriptSerializer();
        Cls_City objCityDetails = new Cls_City();
        string dsCity = "";
        DataSet dsCity_Details = new DataSet();
        DataTable dtblCity = new DataTable();
        DataTable dsCityDetail = new DataTable();
        DataRow dr;
        try
        {
            dsCity_Details = objCityDetails.City_Details(string.Empty, string.Empty, string.Empty, State_Id, string.Empty, string.Empty, string.Empty, "CITY");

        }
        catch (Exception)
        {
            dsCity = "-1";
            dtblCity.Columns.Add("success");
            dr = dtblCity.NewRow();
            dr[0] = dsCity;
            dtblCity.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;
        if (dsCity_Details.Tables.Count > 0 && dsCity_Details.Tables[0].Rows.Count > 0)
        {
            dsCityDetail = dsCity_Details.Tables[0];
        }
        if (dsCityDetail != null && dsCityDetail.Rows.Count > 0)
        {
            dsCity = dsCityDetail.Rows[0][0].ToString();
            dtblCity = dsCityDetail;
        }

        foreach (DataRow dtrow in dtblCity.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblCity.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    #endregion

    #region Save_Invoice_Order_Detail


    /// <summary>
    /// Saves an invoice with its line items and tax figures through ClsInvoiceOrderList, then
    /// returns one row of invoice details or "-1". It mails the admin and the customer when the
    /// saved result carries line items and a contact row. Unlike SaveOrderDetails it computes
    /// nothing: CGST, SGST and totals are shown as the result table gives them.
    /// </summary>
    [WebMethod(Description = "InvoiceDetails")]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public void SaveInvoiceOrderDetails(string customer_name, string shipping_address,
                                         string billing_address, string Email_Id, string customer_GSTNo,
                                        string Placeofsupply, string Taxable_Amount, string Total_tax,
                                        string Transport_charge, string Invoice_Total, string Pid,
                                        string Qty, string Price, string I_CGST, string I_SGST,
                                        string I_Total)
    {
        ClsInvoiceOrderList objOrderdetails = new ClsInvoiceOrderList();
        var serializer = new JavaScriptSerializer();
        DataTable dtblOrder = new DataTable();
        DataTable dsOrderDetail = new DataTable();
        string strUpdateorder = string.Empty;
        DataSet dsOrder = new DataSet();
        try
        {
            // Pid, Qty, Price and the per-item tax strings are passed through untouched; the slot
            // before "Insert" is fixed as empty.
            dsOrder = objOrderdetails.SaveInvoiceOrderDetails("0", customer_name, shipping_address,
                                                                  billing_address, Email_Id, customer_GSTNo,
                                                                  Placeofsupply, Taxable_Amount, Total_tax,
                                                                  Transport_charge, Invoice_Total, Pid,
                                                                  Qty, Price, I_CGST, I_SGST, I_Total,
                                                                  string.Empty, "Insert");
        }
        catch (Exception)
        {
            strUpdateorder = "-1";
            dtblOrder.Columns.Add("success");
            DataRow dr = dtblOrder.NewRow();
            dr[0] = strUpdateorder;
            dtblOrder.Rows.Add(dr);

        }
        var rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row = null;

        // On the error path dsOrder is still empty, so this block is skipped and the "-1" row is
        // returned. Otherwise the first cell needs at least 15 '~' segments: 0 is the status, and
        // 3 to 14 map to Invoiceid through Invoice_Total.
        if (dsOrder.Tables.Count > 0 && dsOrder.Tables[0].Rows.Count > 0)
        {
            string[] OrderMaster = (dsOrder.Tables[0].Rows[0][0].ToString()).Split('~');
            dsOrderDetail.Columns.Add("success");
            dsOrderDetail.Columns.Add("Invoiceid");
            dsOrderDetail.Columns.Add("date");
            dsOrderDetail.Columns.Add("customer_name");
            dsOrderDetail.Columns.Add("shipping_address");
            dsOrderDetail.Columns.Add("billing_address");
            dsOrderDetail.Columns.Add("Email_Id");
            dsOrderDetail.Columns.Add("customer_GSTNo");
            dsOrderDetail.Columns.Add("Placeofsupply");
            dsOrderDetail.Columns.Add("Taxable_Amount");
            dsOrderDetail.Columns.Add("Total_tax");
            dsOrderDetail.Columns.Add("Transport_charge");
            dsOrderDetail.Columns.Add("Invoice_Total");

            DataRow dr = dsOrderDetail.NewRow();
            dr["success"] = OrderMaster[0];
            dr["Invoiceid"] = OrderMaster[3];
            dr["date"] = OrderMaster[4];
            dr["customer_name"] = OrderMaster[5];
            dr["shipping_address"] = OrderMaster[6];
            dr["billing_address"] = OrderMaster[7];
            dr["Email_Id"] = OrderMaster[8];
            dr["customer_GSTNo"] = OrderMaster[9];
            dr["Placeofsupply"] = OrderMaster[10];
            dr["Taxable_Amount"] = OrderMaster[11];
            dr["Total_tax"] = OrderMaster[12];
            dr["Transport_charge"] = OrderMaster[13];
            dr["Invoice_Total"] = OrderMaster[14];

            dsOrderDetail.Rows.Add(dr);
            dsOrderDetail.AcceptChanges();


            // Table 1 lists the invoice lines. As in the order path, prices are cleaned of "Rs"
            // and "$" in place before the HTML rows are built.
            if (dsOrder.Tables[1].Rows.Count > 0)
            {
                string Mydate = OrderMaster[4];
                string orderid = OrderMaster[3];

                DataSet myds = new DataSet();
                myds = dsOrder;
                string html = "";
                for (var i = 0; i < myds.Tables[1].Rows.Count; i++)
                {
                    string t = myds.Tables[1].Rows[i]["PPrice"].ToString();
                    t = t.Replace("Rs", "");
                    t = t.Replace("$", "");

                    myds.Tables[1].Rows[i]["PPrice"] = t;
                }
                myds.AcceptChanges();


                // Each line shows quantity, price, CGST, SGST and total exactly as stored; no
                // arithmetic is done here.
                html = "<Table  style='margin-top: 0px !important; font-size: 14px !important; width: 100%; font-family: latoregular !important; border-collapse: collapse;' cellspacing='0' cellpadding='0'><colgroup><col width='60%'/><col width='10%'/><col width='10%'/><col width='10%'/> </colgroup> <tr><td  class='head'>Product</td><td class='head'style='text-align: right;'>Quantity</td><td class='head' style='text-align: right;'>Price</td><td class='head' style='text-align: right;'>CGST</td><td class='head' style='text-align: right;'>SGST</td><td class='head' style='text-align: right;'>Total</td></tr>";
                string foot = "";
                foot = "</Table>";
                for (var i = 0; i < myds.Tables[1].Rows.Count; i++)
                {
                    string name = myds.Tables[1].Rows[i]["ProductName"].ToString();
                    string quan = myds.Tables[1].Rows[i]["quantity"].ToString();
                    string PPrice = myds.Tables[1].Rows[i]["PPrice"].ToString();
                    string TUnit = myds.Tables[1].Rows[i]["I_CGST"].ToString();
                    string TST = myds.Tables[1].Rows[i]["I_SGST"].ToString();
                    string TOT = myds.Tables[1].Rows[i]["I_Total"].ToString();

                    html = html + "<tr><td style='text-align: left; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + name + "</td><td style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + quan + "</td><td  style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + PPrice + "</td><td   style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + TUnit + "</td><td   style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + TST + "</td><td   style='text-align: right; padding: 3px; font-family:Arial, Helvetica, sans-serif; font-size:12px;'>" + TOT + "</td></tr>";

                }
                html = html + foot;

                if (dsOrder.Tables.Count > 1)
                {
                    if (dsOrder.Tables[2].Rows.Count > 0)
                    {
                        DataTable dtEmail = new DataTable();
                        dtEmail = dsOrder.Tables[2];
                        // Mails go out only when table 2, the invoice contact row, has rows. An
                        // exception from them is not caught here.
                        sendemailInvoice(orderid, Mydate, html, dtEmail);
                    }
                }


            }
        }

        // Either the detail row or the catch's "-1" row ends up in dtblOrder, never both, because
        // a failed save leaves dsOrder empty.
        if (dsOrderDetail != null && dsOrderDetail.Rows.Count > 0)
        {
            dtblOrder = dsOrderDetail;
        }

        foreach (DataRow dtrow in dtblOrder.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dtblOrder.Columns)
            {
                row.Add(col.ColumnName, dtrow[col]);
            }
            rows.Add(row);
        }
        Context.Response.ContentType = "application/json; charset=utf-8";
        Context.Response.Write(serializer.Serialize(new { Result = rows }));
    }
    /// <summary>
    /// Mirrors sendemail for invoices: admin mail first, then the customer mail, with the same IP
    /// lookup. An admin failure stops the customer mail from being attempted.
    /// </summary>
    private void sendemailInvoice(string Invoicecode, string dateadded, string data, DataTable dt)
    {
        string Ip = System.Web.HttpContext.Current.Request.Params["HTTP_CLIENT_IP"] ?? System.Web.HttpContext.Current.Request.UserHostAddress;

        string Email = ConfigurationManager.AppSettings["AdminAddress"];
        MailBodyOrderDetailsInvoice(Email, Ip, Invoicecode, dateadded, data, dt);
        try
        {
            MailBodyClientInvoice(Invoicecode, dateadded, Ip, data, dt);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Fills InvoiceDetails.htm with the invoice id, date, IP, product HTML and ten columns from
    /// dt1's first row, and sends it to the admin address through SendOrderEmail. The subject is
    /// the OrderDetailsAdmin setting followed by "Invoice Id:-  " and the id.
    /// </summary>
    private string MailBodyOrderDetailsInvoice(string Email, string IP, string orderid, string dateadded, string data, DataTable dt1)
    {
        Connection objConnection = new Connection();
        string strSubjectAdmin = ConfigurationManager.AppSettings["OrderDetailsAdmin"];
        StringBuilder strMailBody = new StringBuilder();
        strMailBody = objConnection.ReadHtmlFile(Server.MapPath("~/Template/InvoiceDetails.htm"));

        string customer_name = dt1.Rows[0]["customer_name"].ToString();
        string shipping_address = dt1.Rows[0]["shipping_address"].ToString();
        string billing_address = dt1.Rows[0]["billing_address"].ToString();
        string Email_Id = dt1.Rows[0]["Email_Id"].ToString();
        string customer_GSTNo = dt1.Rows[0]["customer_GSTNo"].ToString();
        string Placeofsupply = dt1.Rows[0]["Placeofsupply"].ToString();
        string Taxable_Amount = dt1.Rows[0]["Taxable_Amount"].ToString();
        string Total_tax = dt1.Rows[0]["Total_tax"].ToString();
        string Transport_charge = dt1.Rows[0]["Transport_charge"].ToString();
        string Invoice_Total = dt1.Rows[0]["Invoice_Total"].ToString();


        strMailBody.Replace("#orderid#", orderid);
        strMailBody.Replace("#dateadded#", dateadded);
       
        strMailBody.Replace("#ip#", IP);
        strMailBody.Replace("#customer_name#", customer_name);
        strMailBody.Replace("#shipping_address#", shipping_address);
        strMailBody.Replace("#billing_address#", billing_address);
        strMailBody.Replace("#Email_Id#", Email_Id);
        strMailBody.Replace("#customer_GSTNo#", customer_GSTNo);
        strMailBody.Replace("#Placeofsupply#", Placeofsupply);
        strMailBody.Replace("#Taxable_Amount#", Taxable_Amount);
        strMailBody.Replace("#Total_tax#", Total_tax);
        strMailBody.Replace("#Transport_charge#", Transport_charge);
        strMailBody.Replace("#Invoice_Total#", Invoice_Total);
       
        strMailBody.Replace("#data#", data);
       
        strSubjectAdmin = strSubjectAdmin + "Invoice Id:-  " + orderid;
        string strReturn = objConnection.SendOrderEmail(Email, strMailBody.ToString(), strSubjectAdmin);
        return strReturn;
    }

    /// <summary>
    /// Builds the customer copy from ClientInvoiceDetails.htm with the OrderConfirm subject prefix
    /// and sends it through SendEmail to Email_Id from the invoice row. Before sending, it makes
    /// sure a folder named after the invoice id exists under ~/Invoice.
    /// </summary>
    private string MailBodyClientInvoice(string orderid, string dateadded, string IP, string data, DataTable dt2)
    {
        Connection objConnection = new Connection();
        string strSubjectAdmin = ConfigurationManager.AppSettings["OrderConfirm"];
        StringBuilder strMailBody = new StringBuilder();
        strMailBody = objConnection.ReadHtmlFile(Server.MapPath("~/Template/ClientInvoiceDetails.htm"));

        string customer_name = dt2.Rows[0]["customer_name"].ToString();
        string shipping_address = dt2.Rows[0]["shipping_address"].ToString();
        string billing_address = dt2.Rows[0]["billing_address"].ToString();
        string Email_Id = dt2.Rows[0]["Email_Id"].ToString();
        string customer_GSTNo = dt2.Rows[0]["customer_GSTNo"].ToString();
        string Placeofsupply = dt2.Rows[0]["Placeofsupply"].ToString();
        string Taxable_Amount = dt2.Rows[0]["Taxable_Amount"].ToString();
        string Total_tax = dt2.Rows[0]["Total_tax"].ToString();
        string Transport_charge = dt2.Rows[0]["Transport_charge"].ToString();
        string Invoice_Total = dt2.Rows[0]["Invoice_Total"].ToString();

        strMailBody.Replace("#orderid#", orderid);
        strMailBody.Replace("#dateadded#", dateadded);
        
        strMailBody.Replace("#ip#", IP);
        strMailBody.Replace("#customer_name#", customer_name);
        strMailBody.Replace("#shipping_address#", shipping_address);
        strMailBody.Replace("#billing_address#", billing_address);
        strMailBody.Replace("#Email_Id#", Email_Id);
        strMailBody.Replace("#customer_GSTNo#", customer_GSTNo);
        strMailBody.Replace("#Placeofsupply#", Placeofsupply);
        strMailBody.Replace("#Taxable_Amount#", Taxable_Amount);
        strMailBody.Replace("#Total_tax#", Total_tax);
        strMailBody.Replace("#Transport_charge#", Transport_charge);
        strMailBody.Replace("#Invoice_Total#", Invoice_Total);
        
        
        strMailBody.Replace("#data#", data);

        
        strSubjectAdmin = strSubjectAdmin + "Invoice Id:-  " + orderid;



        // The id is appended to the mapped Invoice path, so id "15" gives the Invoice folder path
        // followed by "15".
        string FolderDir = Server.MapPath("~/Invoice/") + orderid;

        
        // The existence check skips creation when the folder is already there from an earlier call
        // with the same id.
        if (!Directory.Exists(FolderDir))
        {
            Directory.CreateDirectory(FolderDir);
        }
        string strReturn = objConnection.SendEmail(Email_Id, strMailBody.ToString(), strSubjectAdmin);
        return strReturn;
    }

    #endregion

    
}
