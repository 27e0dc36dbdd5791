/*
 * Sends user account fields to the stored procedure [SP_MasterUser_Details] as seven SQL
 * parameters through funPopulateDataSet from Connection and returns the DataSet it gives back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class ClsMasterUser : Connection
{
    public ClsMasterUser()
    {

    }

    /// <summary>
    /// Only UId, UType and ModifiedBy turn null or empty into DBNull; UName, UPassword, Emailid and
    /// Mode are sent exactly as given, so an empty UName reaches the procedure as an empty string.
    /// </summary>
    public DataSet MasterUser_Details(string UId, string UName, string UPassword, string UType, string Emailid, string ModifiedBy, string Mode)
    {
        DataSet ds;
        SqlParameter[] param = new SqlParameter[7];
        param[0] = new SqlParameter("@UId", UId);
        if (string.IsNullOrEmpty(UId)) param[0].Value = DBNull.Value;
        param[1] = new SqlParameter("@UName", UName);
        param[2] = new SqlParameter("@UPassword", UPassword);
        param[3] = new SqlParameter("@UType", UType);
        if (string.IsNullOrEmpty(UType)) param[3].Value = DBNull.Value;
        param[4] = new SqlParameter("@Emailid", Emailid);
        param[5] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy)) param[5].Value = DBNull.Value;
        param[6] = new SqlParameter("@Mode", Mode);
        ds = funPopulateDataSet("[SP_MasterUser_Details]", param, 7);
        return ds;
    }
}
