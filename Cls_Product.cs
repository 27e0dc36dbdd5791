/*
 * Builds SqlParameter arrays for three stored procedures and hands each array, with its length, to
 * the inherited funPopulateDataSet or funPopulateScalar of Connection. The two DataSet methods
 * take every value as a string and turn selected null or empty strings into DBNull.Value, so the
 * procedure sees SQL NULL. All other values pass through unchanged, including the Mode string. The
 * ordering method takes ints, which can never be empty, and reduces the scalar result to a bool.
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
using System.Data.Sql;

/// <summary>
/// Wraps product stored procedures. Each method builds its parameter array and passes the same
/// parameter count to the inherited call.
/// </summary>
public class Cls_Product : Connection
{
    /// <summary>
    /// Does no setup of its own; any setup comes from the Connection base constructor, which runs
    /// first.
    /// </summary>
    public Cls_Product()
    {

    }

    /// <summary>
    /// Empty ids, prices, tax rates, coordinates and ModifiedBy are sent as NULL. Name,
    /// description, location, packages, quantity, stock, files and NewArrival are sent as given, so
    /// an empty string arrives as an empty string.
    /// </summary>
    public DataSet MasterProduct_Details(string Prd_Id, string C_Id, string SC_Id, string ProductName, string Description, string Location, string Packages, string MinQuantity, string BasicPrice, string BarrelCost, string CGST, string SGST, string IGST, string Stock, string Prd_Image, string ProductPDF, string NewArrival, string Latitude, string Longitude, string ModifiedBy, string Mode)
    {
        DataSet ds;
        // Slots 0 to 20 are all filled below, one per procedure parameter, so no null entry
        // reaches the inherited call.
        SqlParameter[] param = new SqlParameter[21];

        param[0] = new SqlParameter("@Prd_Id", Prd_Id);
        if (string.IsNullOrEmpty(Prd_Id)) param[0].Value = DBNull.Value;

        param[1] = new SqlParameter("@C_Id", C_Id);
        if (string.IsNullOrEmpty(C_Id)) param[1].Value = DBNull.Value;

        param[2] = new SqlParameter("@SC_Id", SC_Id);
        if (string.IsNullOrEmpty(SC_Id)) param[2].Value = DBNull.Value;

        param[3] = new SqlParameter("@ProductName", ProductName);
        param[4] = new SqlParameter("@Description", Description);
        param[5] = new SqlParameter("@Location", Location);
        param[6] = new SqlParameter("@Packages", Packages);
        param[7] = new SqlParameter("@MinQuantity", MinQuantity);

        // Only emptiness is tested here: "0" is sent as "0" and a single space is sent as a space,
        // while BasicPrice "" becomes NULL. No number parsing happens in this method.
        param[8] = new SqlParameter("@BasicPrice", BasicPrice);
        if (string.IsNullOrEmpty(BasicPrice)) param[8].Value = DBNull.Value;

        param[9] = new SqlParameter("@BarrelCost", BarrelCost);
        if (string.IsNullOrEmpty(BarrelCost)) param[9].Value = DBNull.Value;

        param[10] = new SqlParameter("@CGST", CGST);
        if (string.IsNullOrEmpty(CGST)) param[10].Value = DBNull.Value;

        param[11] = new SqlParameter("@SGST", SGST);
        if (string.IsNullOrEmpty(SGST)) param[11].Value = DBNull.Value;

        param[12] = new SqlParameter("@IGST", IGST);
        if (string.IsNullOrEmpty(IGST)) param[12].Value = DBNull.Value;

        param[13] = new SqlParameter("@Stock", Stock);
        param[14] = new SqlParameter("@Prd_Image", Prd_Image);
        param[15] = new SqlParameter("@ProductPDF", ProductPDF);
        param[16] = new SqlParameter("@NewArrival", NewArrival);

        param[17] = new SqlParameter("@Latitude", Latitude);
        if (string.IsNullOrEmpty(Latitude)) param[17].Value = DBNull.Value;

        param[18] = new SqlParameter("@Longitude", Longitude);
        if (string.IsNullOrEmpty(Longitude)) param[18].Value = DBNull.Value;

        param[19] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy)) param[19].Value = DBNull.Value;

        // Mode has no NULL guard and is passed exactly as given.
        param[20] = new SqlParameter("@Mode", Mode);

        // The count 21 must match the array size above. Adding a parameter means changing both.
        ds = funPopulateDataSet("[SP_MasterProduct_Details]", param, 21);
        // The DataSet is returned as the inherited call produced it; no table or row count is
        // checked here.
        return ds;
    }

    /// <summary>
    /// Sends the four ints to SP_OrderingNo and returns true only when the scalar result is 0. For
    /// example, 0 gives true, while 1 or -1 gives false.
    /// </summary>
    public bool updateProductOrdering(int Prd_Id, int PreviousPID, int NewOrderId, int PreviousOrderId)
    {
        SqlParameter[] param = new SqlParameter[4];
        param[0] = new SqlParameter("@Prd_Id", Prd_Id);
        param[1] = new SqlParameter("@PreviousPID", PreviousPID);
        param[2] = new SqlParameter("@NewOrderId", NewOrderId);
        param[3] = new SqlParameter("@PreviousOrderId", PreviousOrderId);
        
        // Ints need no NULL handling, and the count 4 matches the array length.
        int result = funPopulateScalar("[SP_OrderingNo]", param, 4);

        if (result == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// pageIndex and pageSize are never turned into NULL, so callers must always supply them. Empty
    /// ids and coordinates become NULL.
    /// </summary>
    public DataSet WS_SP_Product_Details(string Prd_Id, string C_Id, string SC_Id, string pageIndex, string pageSize, string Latitude, string Longitude, string Mode)
    {
        DataSet ds;
        SqlParameter[] param = new SqlParameter[8];
        param[0] = new SqlParameter("@Prd_Id", Prd_Id);
        if (string.IsNullOrEmpty(Prd_Id)) param[0].Value = DBNull.Value;

        param[1] = new SqlParameter("@C_Id", C_Id);
        if (string.IsNullOrEmpty(C_Id)) param[1].Value = DBNull.Value;

        param[2] = new SqlParameter("@SC_Id", SC_Id);
        if (string.IsNullOrEmpty(SC_Id)) param[2].Value = DBNull.Value;

        // An empty pageIndex or pageSize is sent as an empty string, not as NULL.
        param[3] = new SqlParameter("@pageIndex", pageIndex);
        param[4] = new SqlParameter("@pageSize", pageSize);

        param[5] = new SqlParameter("@Latitude", Latitude);
        if (string.IsNullOrEmpty(Latitude)) param[5].Value = DBNull.Value;

        param[6] = new SqlParameter("@Longitude", Longitude);
        if (string.IsNullOrEmpty(Longitude)) param[6].Value = DBNull.Value;

        param[7] = new SqlParameter("@Mode", Mode);

        // As with the product save, the 8 here and the array length of 8 must change together.
        ds = funPopulateDataSet("[WS_SP_Product_Details]", param, 8);
        return ds;
    }


}
