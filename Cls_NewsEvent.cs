/*
 * Sends a news or event entry's fields, with a Mode, to [SP_NewsEvent_SaveUpdateEdit] through
 * funPopulateDataSet, inherited from Connection, and returns the resulting DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
public class Cls_NewsEvent:Connection
{
    public Cls_NewsEvent()
	{
	}
    public DataSet NewsEvent_SaveUpdateEdit(string NE_Id, string Title,string ImageName,string Date, string Discription,string ModifiedBy,
        string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[7];
        param[0] = new SqlParameter("@NE_Id", NE_Id);
        if (string.IsNullOrEmpty(NE_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@Title", Title);
        param[2] = new SqlParameter("@ImageName", ImageName);
        // Date is the only argument converted before sending. An empty string becomes DBNull;
        // otherwise funConvertToDBDate from Connection replaces the raw text the parameter was
        // created with.
        param[3] = new SqlParameter("@Date", Date);
        if (string.IsNullOrEmpty(Date))
        {
            param[3].Value = DBNull.Value;
        }
        else
        {
            param[3].Value = funConvertToDBDate(Date);
        }
        param[4] = new SqlParameter("@Discription", Discription);        
        param[5] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[5].Value = DBNull.Value;
        }
        param[6] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SP_NewsEvent_SaveUpdateEdit]", param, 7);

        return dsRecord;
    }

}
