/*
 * Reads and saves tax rate rows through two stored procedures, both called via funPopulateDataSet,
 * inherited from Connection. Tax_Details needs only an id and a Mode, while SaveUpdate_Tax adds
 * the three rates and the modifier.
 */
using System;
using System.Data;
using System.Data.SqlClient;
public class Cls_Tax : Connection
{
    public Cls_Tax()
	{
	}
    public DataSet Tax_Details(string Tax_Id,string Mode)
    {
      
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[2];
        param[0] = new SqlParameter("@Tax_Id", Tax_Id);
        if (string.IsNullOrEmpty(Tax_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[Tax_Details]", param, 2);

        return dsRecord;
    }

    /// <summary>
    /// Every argument except Mode becomes DBNull when null or empty, so a blank CGST, SGST or IGST
    /// is sent as NULL rather than ''. The rates are passed as strings, not parsed here.
    /// </summary>
    public DataSet SaveUpdate_Tax(string Tax_Id, string CGST, string SGST, string IGST, string ModifiedBy, string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[6];
        param[0] = new SqlParameter("@Tax_Id", Tax_Id);
        if (string.IsNullOrEmpty(Tax_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CGST", CGST);
        if (string.IsNullOrEmpty(CGST))
        {
            param[1].Value = DBNull.Value;
        }
        param[2] = new SqlParameter("@SGST", SGST);
        if (string.IsNullOrEmpty(SGST))
        {
            param[2].Value = DBNull.Value;
        }
        param[3] = new SqlParameter("@IGST", IGST);
        if (string.IsNullOrEmpty(IGST))
        {
            param[3].Value = DBNull.Value;
        }
        param[4] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SaveUpdate_Tax]", param, 6);
        return dsRecord;
    }
}
