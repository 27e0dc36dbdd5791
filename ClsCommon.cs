/*
 * Gathers web helpers that read appSettings at call time: sending one HTML mail through a
 * configured SMTP server, keeping shopping state such as the cart table, category and product ids,
 * price and grand total in the ASP.NET session, and looking up latitude and longitude for an
 * address through an XML geocoding request. The session properties use fixed keys, so a value set
 * through one ClsCommon instance is read back through any other in the same session. The
 * properties and the attachment path go through HttpContext.Current, so they need a live request.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.Data.SqlClient;
using System.IO;

public class ClsCommon
{
    #region email

    /// <summary>
    /// Empty table with no columns, made per instance; Mycart stores it only when the session has
    /// no cart yet, so tables of later instances are not the ones kept.
    /// </summary>
    DataTable dt = new DataTable();
    public ClsCommon()
    {
    }

    /// <summary>
    /// Returns a fixed success sentence when Send completes, or the exception message on any
    /// failure, so callers tell the two apart by the text itself.
    /// </summary>
    public string SendEmail(string body, string subject, string filepath, string toaddress, string ClAddress, string Clsub, string Clbody)
    {
        string result = "";

        try
        {
            // A missing IPAddress setting throws on ToString and a non-numeric PortNo throws
            // FormatException; both are caught below and returned as the message.
            SmtpClient SmtpClient = new SmtpClient(ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(ConfigurationManager.AppSettings["PortNo"]));
            NetworkCredential Net = new NetworkCredential(ConfigurationManager.AppSettings["SMTPUserName"], ConfigurationManager.AppSettings["SMTPPassword"]);
            SmtpClient.Credentials = Net;
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(ConfigurationManager.AppSettings["FromAddress"]);
            if (!string.IsNullOrEmpty(filepath))
            {
                // filepath is a virtual path mapped to disk by Server.MapPath; a null or empty
                // path sends no attachment.
                mail.Attachments.Add(new Attachment(HttpContext.Current.Server.MapPath(filepath)));
            }
            // Only the exact lowercase text "true" turns SSL on; "True" or a missing setting
            // leaves it off.
            if (ConfigurationManager.AppSettings["SSL"] == "true")
            {
                SmtpClient.EnableSsl = true;
            }
            else
            {
                SmtpClient.EnableSsl = false;
            }
            mail.To.Add(toaddress);
            mail.Subject = subject;
            // The body is added as a single alternate view of type text/html, so mail clients
            // render it as HTML.
            AlternateView plainView = AlternateView.CreateAlternateViewFromString(body.ToString(), null, "text/html");
            mail.AlternateViews.Add(plainView);
            // The client and the message, with its attachment, are disposed once Send returns or
            // throws.
            using (SmtpClient)
            using (mail)
            {
                SmtpClient.Send(mail);
            }
            result = "Success! Your message has been sent to us.";

        }

        catch (Exception ex)
        {
            result = ex.Message;
        }
        return result;
    }
    #endregion

    #region  Property
    public DataTable Mycart
    {
        get
        {
            // The first read in a session seeds the cart with this instance's empty dt; later
            // reads return the stored table, so changes made to the returned DataTable persist
            // without calling the setter.
            if (HttpContext.Current.Session["cart"] == null)
            {
                HttpContext.Current.Session["cart"] = dt;
            }
            return (DataTable)HttpContext.Current.Session["cart"];
        }
        set
        {
            HttpContext.Current.Session["cart"] = value;
        }
    }
    public string catid
    {
        get
        {
            // Each string property below follows this pattern: a missing key is seeded with an
            // empty string, so the getter returns "" rather than null, and assigning null only
            // lasts until the next read reseeds it.
            if (HttpContext.Current.Session["cid"] == null)
            {
                HttpContext.Current.Session["cid"] = string.Empty;
            }
            return HttpContext.Current.Session["cid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["cid"] = value;
        }
    }
    public string catclientid
    {
        get
        {
            if (HttpContext.Current.Session["clcid"] == null)
            {
                HttpContext.Current.Session["clcid"] = string.Empty;
            }
            return HttpContext.Current.Session["clcid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["clcid"] = value;
        }
    }
    public string Newarrivalcatid
    {
        get
        {
            if (HttpContext.Current.Session["newarrcid"] == null)
            {
                HttpContext.Current.Session["newarrcid"] = string.Empty;
            }
            return HttpContext.Current.Session["newarrcid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["newarrcid"] = value;
        }
    }
    public string subcatid
    {
        get
        {
            if (HttpContext.Current.Session["scid"] == null)
            {
                HttpContext.Current.Session["scid"] = string.Empty;
            }
            return HttpContext.Current.Session["scid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["scid"] = value;
        }
    }
    public string NewArrivalProductid
    {
        get
        {
            if (HttpContext.Current.Session["newarrPid"] == null)
            {
                HttpContext.Current.Session["newarrPid"] = string.Empty;
            }
            return HttpContext.Current.Session["newarrPid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["newarrPid"] = value;
        }
    }

    public string productid
    {
        get
        {
            if (HttpContext.Current.Session["pid"] == null)
            {
                HttpContext.Current.Session["pid"] = string.Empty;
            }
            return HttpContext.Current.Session["pid"].ToString();
        }
        set
        {
            HttpContext.Current.Session["pid"] = value;
        }
    }

    public string price
    {
        get
        {
            if (HttpContext.Current.Session["price"] == null)
            {
                HttpContext.Current.Session["price"] = string.Empty;
            }
            return HttpContext.Current.Session["price"].ToString();
        }
        set
        {
            HttpContext.Current.Session["price"] = value;
        }
    }


    public string GrandTotal
    {
        get
        {
            if (HttpContext.Current.Session["Gtotal"] == null)
            {
                HttpContext.Current.Session["Gtotal"] = string.Empty;
            }
            return HttpContext.Current.Session["Gtotal"].ToString();
        }
        set
        {
            HttpContext.Current.Session["Gtotal"] = value;
        }
    }

    /// <summary>
    /// Returns a two-element array holding latitude then longitude as text from the first geocoding
    /// result; if there is no result or any step throws, such as a missing setting or a network
    /// error, both entries stay null.
    /// </summary>
    public string[] GetLatLong(string LocationStr)
    {
        string[] strA = new string[2];
        try
        {
            // The address is URL-encoded and limited by a country component; GMapDM is joined
            // directly before key=, so it must already end where a query parameter can begin.
            string strwhere = "&address=" + HttpUtility.UrlEncode(LocationStr) + "&components=country:IN";
            string strGmapUrl = ConfigurationManager.AppSettings["GMapDM"].ToString();
            string strRdbGeocodekey = ConfigurationManager.AppSettings["RdbGeocodekey"].ToString();
            string strUrl = strGmapUrl + "key=" + strRdbGeocodekey + "&sensor=false" + strwhere;

            System.Net.WebRequest req = System.Net.WebRequest.Create(strUrl);
            string IsProxy = ConfigurationManager.AppSettings["IsProxy"].ToString();
            // Only the value "1" sends the request through the configured proxy with its
            // credentials; any other value leaves the default proxy of WebRequest.
            if (IsProxy == "1")
            {
                string proxy = ConfigurationManager.AppSettings["ProxyIp"].ToString();
                int proxyport = Convert.ToInt32(ConfigurationManager.AppSettings["ProxyPort"].ToString());
                string proxyId = ConfigurationManager.AppSettings["ProxyId"].ToString();
                string proxyPass = ConfigurationManager.AppSettings["ProxyPwd"].ToString();
                System.Net.WebProxy prox = new System.Net.WebProxy(proxy, proxyport);
                prox.Credentials = new System.Net.NetworkCredential(proxyId, proxyPass);
                req.Proxy = prox;
            }

            using (System.Net.WebResponse response = req.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    DataSet dsResult = new DataSet();
                    // ReadXml infers one table per nested element and adds result_id and
                    // geometry_id columns that link result, geometry and location rows.
                    dsResult.ReadXml(sr);

                    if (dsResult.Tables["result"].Rows.Count > 0)
                    {
                        DataRow dr = dsResult.Tables["result"].Rows[0];
                        // The first result's result_id selects its geometry row, whose geometry_id
                        // then selects the location row holding lat and lng; a missing table or
                        // matching row throws and is caught, leaving strA with nulls.
                        string geometry_id = dsResult.Tables["geometry"].Select("result_id = " + dr["result_id"].ToString())[0]["geometry_id"].ToString();
                        DataRow drLocation = dsResult.Tables["location"].Select("geometry_id = " + geometry_id)[0];
                        strA[0] = drLocation["lat"].ToString();
                        strA[1] = drLocation["lng"].ToString();
                    }
                }
            }
        }
        catch (Exception)
        {

        }
        return strA;
    }
    #endregion
}
