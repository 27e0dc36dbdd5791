/*
 * Calls user-account stored procedures through a Connection instance it holds, instead of
 * inheriting from Connection like the other data classes. Each method builds a SqlParameter array,
 * passes it with its count to funPopulateDataSet and returns the DataSet.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;

public class LogIn
{
    public LogIn()
    {
    }
    /// <summary>
    /// Created with each LogIn object and shared by both methods.
    /// </summary>
    Connection objClscommon = new Connection();

    public DataSet ChangePassword(string id, string name, string oldpass, string newpass, string Emailid, string mode)
    {

        DataSet ds;
        SqlParameter[] param = new SqlParameter[7];
        param[0] = new SqlParameter("@UId", id);
        if (string.IsNullOrEmpty(id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@UName", oldpass);
        param[2] = new SqlParameter("@UPassword", newpass);
        param[3] = new SqlParameter("@UType", string.Empty);
        param[4] = new SqlParameter("@Emailid", Emailid);
        param[5] = new SqlParameter("@ModifiedBy",string.Empty);
        param[6] = new SqlParameter("@Mode", mode);
        ds = objClscommon.funPopulateDataSet("[SP_MasterUser_Details]", param, 7);
        return ds;
    }
    /// <summary>
    /// Builds thirteen parameters, and only ID is turned into DBNull when empty. Every other blank
    /// field, OldPswd included, reaches [CS_SginIn] as an empty string. The DataSet created first
    /// is replaced by the one returned.
    /// </summary>
    public DataSet SginIn(string ID, string Name, string Pswd, string EmailId, string MobileNo, string GSTNo, string UAddress, string UCity, string UState, string UType, string OldPswd, string DAddress, string Mode)
    {
        SqlParameter[] param = new SqlParameter[13];
        DataSet ds = new DataSet();
        param[0] = new SqlParameter("@UId", ID);
        if (string.IsNullOrEmpty(ID))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@UName", Name);
        param[2] = new SqlParameter("@UPassword", Pswd);
        param[3] = new SqlParameter("@Emailid", EmailId);
        param[4] = new SqlParameter("@MobileNo", MobileNo);
        param[5] = new SqlParameter("@GSTNo", GSTNo);
        param[6] = new SqlParameter("@UAddress", UAddress);
        param[7] = new SqlParameter("@UCity", UCity);
        param[8] = new SqlParameter("@UState", UState);
        param[9] = new SqlParameter("@UType", UType);
        param[10] = new SqlParameter("@OldPassword", OldPswd);
        param[11] = new SqlParameter("@DAddress", DAddress);
        param[12] = new SqlParameter("@Mode", Mode);
        ds = objClscommon.funPopulateDataSet("[CS_SginIn]", param, 13);

        return ds;
    }
}
