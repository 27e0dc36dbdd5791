/*
 * Passes state and city records to stored procedures through funPopulateDataSet, inherited from
 * Connection, and returns the DataSet produced. Each method builds its own SqlParameter array.
 * Identifiers and numeric-looking text fields that arrive empty are sent as DBNull instead of an
 * empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
//Cls_City
public class Cls_City : Connection
{
    public Cls_City()
	{
	}
    /// <summary>
    /// Only State_Id is nulled when empty. An empty StateName is sent as an empty string.
    /// </summary>
    public DataSet State_Details(string State_Id, string StateName, string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[3];
        param[0] = new SqlParameter("@State_Id", State_Id);
        if (string.IsNullOrEmpty(State_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@StateName", StateName);
        param[2] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[State_Details]", param, 3);

        return dsRecord;
    }
    /// <summary>
    /// TransportPercent and City_Kilometer arrive as strings and are passed on as strings. When
    /// either is empty it becomes DBNull, so a blank value reaches the procedure as NULL rather
    /// than as ''. The eight slots match the count 8 given to funPopulateDataSet.
    /// </summary>
    public DataSet City_Details(string City_Id, string CityName, string City_Description, string State_Id, string TransportPercent, string City_Kilometer, string ModifiedBy,string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[8];
        param[0] = new SqlParameter("@City_Id", City_Id);
        if (string.IsNullOrEmpty(City_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CityName", CityName);
        param[2] = new SqlParameter("@City_Description", City_Description);
        param[3] = new SqlParameter("@State_Id", State_Id);
        if (string.IsNullOrEmpty(State_Id))
        {
            param[3].Value = DBNull.Value;
        }
        param[4] = new SqlParameter("@TransportPercent", TransportPercent);
        if (string.IsNullOrEmpty(TransportPercent))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@City_Kilometer", City_Kilometer);
        if (string.IsNullOrEmpty(City_Kilometer))
        {
            param[5].Value = DBNull.Value;
        }
        param[6] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[6].Value = DBNull.Value;
        }
        param[7] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SP_City_Details]", param, 8);
        return dsRecord;
    }
}
