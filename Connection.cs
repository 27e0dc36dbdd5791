/*
 * Base class for the data classes. It runs SQL Server commands through one SqlCommand, one
 * SqlDataAdapter and one SqlConnection held per instance, and it sends HTML mail using SMTP
 * settings read from appSettings. Each query helper sets the command text and type, copies the
 * given parameters onto the shared command and gets an open connection from
 * funGetDBConnectionInstance. After executing, it clears the parameters in finally and, except for
 * the reader helper, closes and disposes the connection. Because these fields are shared, calls on
 * one instance must run one at a time, and a reader from funpopulatedatareader must be closed
 * before the next call.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.IO;
using System.Web;
using System.Web.Configuration;    


public class Connection
{

  /// <summary>
  /// Shared by the query helpers; each call that uses it overwrites its SelectCommand with
  /// cobjComm.
  /// </summary>
  private SqlDataAdapter cobjDA = new SqlDataAdapter();
  /// <summary>
  /// One command is reused across calls, and each helper clears its Parameters collection in
  /// finally so one call's parameters never carry into the next. Since a SqlParameter can belong to
  /// only one collection at a time, clearing also lets callers reuse their parameter objects.
  /// </summary>
  private SqlCommand cobjComm = new SqlCommand();
  private SqlConnection sobj_Conn = new SqlConnection();
  /// <summary>
  /// Holds the last string read by funPopulateScaler, so it stays readable on the instance after
  /// that call returns.
  /// </summary>
  public string StrRetValue = string.Empty;
   
  public Connection()
  { 
  }
  
   // it is a connection instance method connection variables are connection,adapter,command is instantiated 

    public SqlConnection funGetDBConnectionInstance()
    {
        try
        {
            // A connection closed and disposed by an earlier helper reports Closed, so such a call
            // gets a new connection built from the DBconnections entry, while an open one is
            // reused. A missing entry throws NullReferenceException, and an open failure is
            // rethrown unchanged.
            if (sobj_Conn.State != ConnectionState.Open)
            {
                sobj_Conn = new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["DBconnections"].ConnectionString);
                sobj_Conn.Open();
            }
        }
        catch (Exception)
        {
            throw;
        }
        return sobj_Conn;
    }
    //used when runnig the select statement 
    public SqlDataReader funpopulatedatareader(string pstrquery)
    {
        try
        {
            cobjComm.CommandType = CommandType.Text;
            cobjComm.CommandText = pstrquery;
            // CommandTimeout is in seconds, so this text query may run up to 2000 seconds before
            // it is cancelled.
            cobjComm.CommandTimeout = 2000;
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            // The connection stays open for the reader, and closing the reader closes it. The caller
            // must close the reader before using this instance again, because the next call reuses
            // the same command.
            SqlDataReader objReaderComm = cobjComm.ExecuteReader(CommandBehavior.CloseConnection);
            return objReaderComm;
        }

        catch
        {
            throw;
        }
        finally
        {
            // Runs after the reader has been created and leaves the open reader and its connection
            // untouched.
            cobjComm.Parameters.Clear();
        }
    }
    //used when runnig the select statement and returning only one row with one colum(scaler execution)
    public string funpopulatedScaler(string pstrquery)
    {
        string strReturnValue = string.Empty;
        try
        {
            // No timeout is set here, so this query uses whatever CommandTimeout the previous call
            // on this instance left on the shared command, or the default on a fresh instance.
            cobjComm.CommandType = CommandType.Text;
            cobjComm.CommandText = pstrquery;
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            // No rows and a database NULL both give an empty string.
            strReturnValue = Convert.ToString(cobjComm.ExecuteScalar());
            return strReturnValue;
        }
        catch
        {
            throw;
        }
        finally
        {
            cobjComm.Parameters.Clear();
            // Closing, disposing and clearing the reference makes the next helper call open a
            // fresh connection.
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
                cobjComm.Connection = null;
            }
        }
    }
    /// <summary>
    /// Runs a stored procedure and returns the first column of the first row as text, also stored
    /// in StrRetValue; no rows or a NULL value gives an empty string.
    /// </summary>
    public string funPopulateScaler(string pstrQuery, SqlParameter[] pParamList, int piParamCount)
    {
        
        try
        {
            cobjComm.CommandType = CommandType.StoredProcedure;
            cobjComm.CommandText = pstrQuery;
            cobjComm.CommandTimeout = 99999999;
            // Only the first piParamCount entries are added. A count above the array length throws
            // IndexOutOfRangeException, and a count below it leaves the trailing parameters out
            // without error.
            for (int i = 0; i < piParamCount; i++)
            {
                cobjComm.Parameters.Add(pParamList[i]);
            }
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            StrRetValue = Convert.ToString(cobjComm.ExecuteScalar());
            return StrRetValue;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            cobjComm.Parameters.Clear();
            // The connection is disposed while the field still refers to it; its state is then
            // Closed, so funGetDBConnectionInstance replaces it on the next call.
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
            }
        }
    }


    /// <summary>
    /// Works like funPopulateScaler but converts the scalar to int. No rows gives 0 and text such
    /// as "42" gives 42, while a database NULL throws InvalidCastException and non-numeric text
    /// throws FormatException.
    /// </summary>
    public int funPopulateScalar(string pstrQuery, SqlParameter[] pParamList, int piParamCount)
    {

        int intReturnValue = 0;
        try
        {
            cobjComm.CommandType = CommandType.StoredProcedure;
            cobjComm.CommandText = pstrQuery;
            cobjComm.CommandTimeout = 99999999;
            for (int i = 0; i < piParamCount; i++)
            {
                cobjComm.Parameters.Add(pParamList[i]);
            }
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            intReturnValue = Convert.ToInt32(cobjComm.ExecuteScalar());
            return intReturnValue;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            cobjComm.Parameters.Clear();
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
            }
        }
    }

    /// <summary>
    /// Runs a stored procedure for its side effects and returns the affected-row count from
    /// ExecuteNonQuery, which is -1 when the procedure turns row counting off.
    /// </summary>
    public int funpopulatedNonQuery(string pstrquery, SqlParameter[] pParamList, int piParamCount)
    {
        int intret = 0;
        try
        {
            try
            {
                cobjComm.CommandType = CommandType.StoredProcedure;
                cobjComm.CommandText = pstrquery;
                cobjComm.CommandTimeout = 2000;
                for (int i = 0; i < piParamCount; i++)
                {
                    cobjComm.Parameters.Add(pParamList[i]);
                }
                cobjComm.Connection = funGetDBConnectionInstance();
                intret = cobjComm.ExecuteNonQuery();
                System.Data.OleDb.OleDbConnection.ReleaseObjectPool();
            }
            catch (Exception)
            {
                throw;
            }
        }

        finally
        {
            cobjComm.Parameters.Clear();
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
                cobjComm.Connection = null;
            }
        }
        return (intret);
    }

    /// <summary>
    /// Fills one DataTable with the first result set the stored procedure returns.
    /// </summary>
    public DataTable funpopulateDataTable(string pstrQuery, SqlParameter[] pParamList, int piParamCount)
    {
        DataTable objDt = new DataTable();

        try
        {
            cobjComm.CommandType = CommandType.StoredProcedure;
            cobjComm.CommandText = pstrQuery;
            cobjComm.CommandTimeout = 2000;
            for (int i = 0; i < piParamCount; i++)
            {
                cobjComm.Parameters.Add(pParamList[i]);
            }
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            cobjDA.Fill(objDt);
        }
        catch (Exception)
        {
            // Any error, from opening the connection to running the SQL, is swallowed and reported
            // only as a null return, so callers must check for null before reading rows.
            objDt = null;
        }
        finally
        {
            cobjComm.Parameters.Clear();
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
            }
        }
        return objDt;
    }

   

    /// <summary>
    /// Fills a DataSet with every result set of the procedure, one DataTable each, named Table,
    /// Table1 and so on; errors are rethrown to the caller.
    /// </summary>
    public DataSet funPopulateDataSet(string pstrQuery, SqlParameter[] pParamList, int piParamCount)
    {
        DataSet objDS = new DataSet();

        try
        {
            cobjComm.CommandType = CommandType.StoredProcedure;
            cobjComm.CommandText = pstrQuery;
            cobjComm.CommandTimeout = 2000;
            for (int i = 0; i < piParamCount; i++)
            {
                cobjComm.Parameters.Add(pParamList[i]);
            }
            cobjComm.Connection = funGetDBConnectionInstance();
            cobjDA.SelectCommand = cobjComm;
            cobjDA.Fill(objDS);
            return objDS;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            cobjComm.Parameters.Clear();
            if (cobjComm.Connection != null)
            {
                cobjComm.Connection.Close();
                cobjComm.Connection.Dispose();
            }
        }

    }

    public string funConvertToDBDate(string pstrDate)
    {
        // The en-gb culture reads the input as day/month/year, and the result is written as
        // month/day/year text. For example, day 31 of month 1 gives "01/31/" followed by the year.
        // Unparseable text throws FormatException, and null throws ArgumentNullException.
        CultureInfo objCulture = new CultureInfo("en-gb", true);
        string StrToDate = DateTime.Parse(pstrDate, objCulture).ToString("MM/dd/yyyy");
        return StrToDate;
    }

    
    /// <summary>
    /// Sends MsgStr as an HTML mail to Email from the FromAddress setting, using the SMTP host,
    /// port and login in appSettings. It returns "success", or the exception message if any step
    /// fails, so callers compare the string instead of catching.
    /// </summary>
    public string SendEmail(string Email, string MsgStr, string SubjectStr)
    {
        string retval = "";
        try
        {
            System.Net.Mail.MailMessage Msg = new System.Net.Mail.MailMessage();
            // MailAddressCollection.Add accepts several addresses separated by commas; an empty or
            // malformed Email throws, and here that becomes the returned message.
            Msg.To.Add(Email);
            System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings["FromAddress"]);
            Msg.From = fromAddress;

            Msg.Subject = SubjectStr;

            // The body is attached only as a text/html alternate view, and the plain Body stays
            // empty.
            System.Net.Mail.AlternateView htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(MsgStr, null, "text/html");
            Msg.AlternateViews.Add(htmlView);

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PortNo"]));

            System.Net.NetworkCredential mailAuthentication = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SMTPUserName"], System.Configuration.ConfigurationManager.AppSettings["SMTPPassword"]);
            smtp.Credentials = mailAuthentication;

            // The using blocks dispose the client and the message after Send, whether the send
            // succeeds or throws.
            using (smtp)
            using (Msg)
            {
                smtp.Send(Msg);
            }
            retval = "success";
        }
        catch (Exception ex)
        {
            retval = ex.Message;
        }

        return retval;
    }
    /// <summary>
    /// Follows the same sending steps as SendEmail but rethrows failures instead of returning them,
    /// so a returned value is always "success".
    /// </summary>
    public string SendEmail1(string Email, string MsgStr, string SubjectStr)
    {
        string retval = "";
        try
        {
            System.Net.Mail.MailMessage Msg = new System.Net.Mail.MailMessage();
            Msg.To.Add(Email);
            System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings["FromAddress"]);
            Msg.From = fromAddress;

            Msg.Subject = SubjectStr;

            System.Net.Mail.AlternateView htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(MsgStr, null, "text/html");
            Msg.AlternateViews.Add(htmlView);

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PortNo"]));

            System.Net.NetworkCredential mailAuthentication = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SMTPUserName"], System.Configuration.ConfigurationManager.AppSettings["SMTPPassword"]);
            smtp.Credentials = mailAuthentication;

            using (smtp)
            using (Msg)
            {
                smtp.Send(Msg);
            }
            retval = "success";
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return retval;
    }

    /// <summary>
    /// Reads the file line by line and joins the lines with no line breaks between them. If the
    /// file cannot be opened or read, the error is ignored and whatever was read so far, possibly
    /// nothing, is returned.
    /// </summary>
    public StringBuilder ReadHtmlFile(string htmlFileNameWithPath)
    {
        StringBuilder html = new StringBuilder();
        try
        {
            using (StreamReader SR = new StreamReader(htmlFileNameWithPath))
            {
                String line;
                while ((line = SR.ReadLine()) != null)
                {
                    html.Append(line);
                }
            }
        }
        catch
        {
        }
        return html;
    }


    /// <summary>
    /// Works like SendEmail but also copies the AdminAddress setting on CC; a missing or malformed
    /// setting ends in the returned exception message, and no mail is sent.
    /// </summary>
    public string SendOrderEmail(string Email, string MsgStr, string SubjectStr)
    {
        string retval = "";
        try
        {
            System.Net.Mail.MailMessage Msg = new System.Net.Mail.MailMessage();
            Msg.To.Add(Email);

           System.Net.Mail.MailAddress CCAddress = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings["AdminAddress"]);
            Msg.CC.Add(CCAddress);          

            System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings["FromAddress"]);

            Msg.From = fromAddress;
          

            Msg.Subject = SubjectStr;

            System.Net.Mail.AlternateView htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(MsgStr, null, "text/html");
            Msg.AlternateViews.Add(htmlView);

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["IPAddress"].ToString(), Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PortNo"]));

            System.Net.NetworkCredential mailAuthentication = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SMTPUserName"], System.Configuration.ConfigurationManager.AppSettings["SMTPPassword"]);
            smtp.Credentials = mailAuthentication;
            
            using (smtp)
            using (Msg)
            {
                smtp.Send(Msg);
            }
            retval = "success";
        }
        catch (Exception ex)
        {
            retval = ex.Message;
        }

        return retval;
    }
}
