/*
 * Sends category lookups and subcategory saves to stored procedures through funPopulateDataSet,
 * inherited from Connection, and returns the resulting DataSet. Each method builds a fresh
 * SqlParameter array sized to the count it passes, turning empty identifiers into DBNull.
 */
using System;
using System.Data;
using System.Data.SqlClient;
//Cls_Category
public class Cls_Category : Connection
{
    public Cls_Category()
	{
	}
    public DataSet Category_Details(string C_Id, string CategoryName,string Mode)
    {
        
       
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[3];
        param[0] = new SqlParameter("@C_Id", C_Id);
        if (string.IsNullOrEmpty(C_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CategoryName", CategoryName);
        param[2] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[Category_Details]", param, 3);

        return dsRecord;
    }

    public DataSet MasterCategory_Details(string SC_Id, string SubCategoryName,string SC_Description, string C_Id, string ModifiedBy,string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[6];
        param[0] = new SqlParameter("@SC_Id", SC_Id);
        if (string.IsNullOrEmpty(SC_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@SubCategoryName", SubCategoryName);
        param[2] = new SqlParameter("@SC_Description", SC_Description);
        param[3] = new SqlParameter("@C_Id", C_Id);
        if (string.IsNullOrEmpty(C_Id))
        {
            param[3].Value = DBNull.Value;
        }
        param[4] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SP_Category_Details]", param, 6);
        return dsRecord;
    }
}
