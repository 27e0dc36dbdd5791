/*
 * Wraps five stored-procedure calls for categories, subcategories, products and product images.
 * Each method builds a fixed-size SqlParameter array and turns chosen empty arguments into DBNull.
 * It then hands the procedure name, the array and its count to funPopulateDataSet, inherited from
 * Connection, and returns the DataSet that call gives back. Mode is passed through untouched, so
 * the action taken is decided by the procedure. No state is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
public class ClsMasterProduct : Connection
{
    public ClsMasterProduct()
	{
	}
    /// <summary>
    /// The array length, the indexes filled and the count passed as the last argument must all
    /// agree, so adding a parameter means growing all three together. CId, SubCategory_Id and
    /// ModifiedBy become DBNull when null or empty: CId = "" reaches the procedure as SQL NULL. An
    /// empty CName or CDescription is sent as given.
    /// </summary>
    public DataSet MasterCategory_Details(string CId, string CName, string CDescription, string SubCategory_Id, string ModifiedBy, string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[6];
        param[0] = new SqlParameter("@CId", CId);
        if (string.IsNullOrEmpty(CId))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CName", CName);
        param[2] = new SqlParameter("@CDescription", CDescription);
        param[3] = new SqlParameter("@SubCategory_Id", SubCategory_Id);
        if (string.IsNullOrEmpty(SubCategory_Id))
        {
            param[3].Value = DBNull.Value;
        }
        param[4] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SP_MasterCategory_Details]", param, 6);
        return dsRecord;
    }
    /// <summary>
    /// Same call as Cls_Category.Category_Details. Only C_Id is nulled when empty, and CategoryName
    /// is sent as given.
    /// </summary>
    public DataSet Category_Details(string C_Id, string CategoryName, string Mode)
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
  
    /// <summary>
    /// SCId, CId and ModifiedBy are the values turned into DBNull on empty. SCName and
    /// SCDescription go through unchanged even when empty.
    /// </summary>
    public DataSet MasterSubcategory_Details(string SCId, string CId, string SCName, string SCDescription, string ModifiedBy, string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[6];
        param[0] = new SqlParameter("@SCId", SCId);
        if (string.IsNullOrEmpty(SCId))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CId", CId);
        if (string.IsNullOrEmpty(CId))
        {
            param[1].Value = DBNull.Value;
        }
        param[2] = new SqlParameter("@SCName", SCName);
        param[3] = new SqlParameter("@SCDescription", SCDescription);
        param[4] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@Mode", Mode);
        dsRecord = funPopulateDataSet("[SP_MasterSubCategory_Details]", param, 6);
        return dsRecord;
    }


    /// <summary>
    /// Seventeen parameters fill slots 0 to 16, matching the count 17 passed at the end. Only PId,
    /// CId, PPrice, ModifiedBy and SubCategory_Id become DBNull on empty. PPrice travels as a
    /// string, while PDollarPrice is a double and so always carries a number, 0 included.
    /// </summary>
    public DataSet MasterProduct_Details(string PId, string CId, string PName, string PDescription, string PPrice, string PImage, string ModifiedBy,
        string Mode,
        double PDollarPrice, string PCode,
            string PMaterial, string PMinQuantity, string PInsock,
            string PNewArrival, string PNewSellitems, string SubCategory_Id, string Session_Id
        )
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[17];
        param[0] = new SqlParameter("@PId", PId);
        if (string.IsNullOrEmpty(PId))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@CId", CId);
        if (string.IsNullOrEmpty(CId))
        {
            param[1].Value = DBNull.Value;
        }
        param[2] = new SqlParameter("@PName", PName);
        param[3] = new SqlParameter("@PDescription", PDescription);
        param[4] = new SqlParameter("@PPrice", PPrice);
        if (string.IsNullOrEmpty(PPrice))
        {
            param[4].Value = DBNull.Value;
        }
        param[5] = new SqlParameter("@PImage", PImage);
        param[6] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            param[6].Value = DBNull.Value;
        }
        param[7] = new SqlParameter("@Mode", Mode);

        param[8] = new SqlParameter("@PDollarPrice", PDollarPrice);
        param[9] = new SqlParameter("@PCode", PCode);
        param[10] = new SqlParameter("@PMaterial", PMaterial);
        param[11] = new SqlParameter("@PMinQuantity", PMinQuantity);
        param[12] = new SqlParameter("@PInsock", PInsock);
        param[13] = new SqlParameter("@PNewArrival", PNewArrival);
        param[14] = new SqlParameter("@PNewSellitems", PNewSellitems);
        param[15] = new SqlParameter("@SubCategory_Id", SubCategory_Id);
        if (string.IsNullOrEmpty(SubCategory_Id))
        {
            param[15].Value = DBNull.Value;
        }
        param[16] = new SqlParameter("@Session_Id", Session_Id);

        dsRecord = funPopulateDataSet("[SP_MasterProduct_Details]", param, 17);
        return dsRecord;
    }


    /// <summary>
    /// Image_Id and PId become DBNull when null or empty. Image_Name, Session_Id and Mode are sent
    /// as given.
    /// </summary>
    public DataSet MasterProductImage_Details(string Image_Id, string PId, string Image_Name, string Session_Id, string Mode)
    {
        DataSet dsRecord;
        SqlParameter[] param = new SqlParameter[5];
        param[0] = new SqlParameter("@Image_Id", Image_Id);
        if (string.IsNullOrEmpty(Image_Id))
        {
            param[0].Value = DBNull.Value;
        }
        param[1] = new SqlParameter("@PId", PId);
        if (string.IsNullOrEmpty(PId))
        {
            param[1].Value = DBNull.Value;
        }

        param[2] = new SqlParameter("@Image_Name", Image_Name);
        param[3] = new SqlParameter("@Session_Id", Session_Id);
        param[4] = new SqlParameter("@Mode", Mode);

        dsRecord = funPopulateDataSet("[MasterProductImage_Details]", param, 5);
        return dsRecord;
    }
}
