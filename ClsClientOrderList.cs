/*
 * Packs order form values into SQL parameters for two stored procedures and returns the result
 * sets they produce as a DataSet. Both methods work the same way. Each argument becomes one
 * positional parameter, and some empty strings are swapped for database NULL. A single call to the
 * inherited funPopulateDataSet then adds the parameters, opens a connection, fills the DataSet and
 * closes the connection. ClientOrderListMaster_Details also turns its product DataSet into XML and
 * converts its two date strings from day-first to month-first text, while SaveOrderDetails takes
 * one product as separate Pid, Qty and Price strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

/// <summary>
/// Summary description for ClsClientOrderList
/// </summary>
public class ClsClientOrderList : Connection
{
    /// <summary>
    /// Nothing to set up here; the inherited Connection fields already hold a command, adapter and
    /// connection for this instance.
    /// </summary>
    public ClsClientOrderList()
    {
    }

    /// <summary>
    /// Every argument is forwarded without trimming or validation, so numbers such as grandtotal
    /// and ShippingCharge reach the procedure as text and any conversion happens on the database
    /// side.
    /// </summary>
    public DataSet ClientOrderListMaster_Details(string OId, string OName, string OAddress, string OContactNo, string OEmailId, string ODesc, DataSet dsProduct, string ModifiedBy, string Mode, string OCity, string OZip,
                                            string Curr_type, string OState, string OLname, string O_BDName, string O_BDLName, string O_BDAddress, string O_BDContactNo, string O_BDEmailId, string O_BDDesc,
                                            string O_BDCity, string O_BDZip, string O_BDState, string pay_mode, string grandtotal, string gatewayresponse, string paymentstatus, string FromDate, string ToDate,
                                            string ShippingCharge, string Country, string AlterContactNo, string discount, string PaymentWise, string Online_Payment, string COD_Payment)
    {
        DataSet objds;
        // The array has 36 slots, and the same 36 is passed to funPopulateDataSet at the end.
        // funPopulateDataSet adds only the first count entries, so adding a parameter means
        // growing both numbers.
        SqlParameter[] objparam = new SqlParameter[36];

        objparam[0] = new SqlParameter("@OId", OId);
        // An empty or null OId is sent as database NULL instead of an empty string.
        if (string.IsNullOrEmpty(OId))
        {
            objparam[0].Value = DBNull.Value;
        }
        objparam[1] = new SqlParameter("@OName", OName);
        objparam[2] = new SqlParameter("@OAddress", OAddress);
        objparam[3] = new SqlParameter("@OContactNo", OContactNo);
        objparam[4] = new SqlParameter("@OEmailId", OEmailId);
        objparam[5] = new SqlParameter("@ODesc", ODesc);
        // GetXml serialises every table and row of dsProduct into one XML string, so the whole
        // product list travels as a single parameter; a null dsProduct throws
        // NullReferenceException before any database work.
        objparam[6] = new SqlParameter("@dsProduct", dsProduct.GetXml());
        objparam[7] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            objparam[7].Value = DBNull.Value;
        }
        objparam[8] = new SqlParameter("@Mode", Mode);
        objparam[9] = new SqlParameter("@OCity", OCity);
        objparam[10] = new SqlParameter("@OZip", OZip);
        objparam[11] = new SqlParameter("@Curr_type", Curr_type);
        objparam[12] = new SqlParameter("@OState", OState);
        objparam[13] = new SqlParameter("@OLname", OLname);
        objparam[14] = new SqlParameter("@O_BDName", O_BDName);
        objparam[15] = new SqlParameter("@O_BDLName", O_BDLName);
        objparam[16] = new SqlParameter("@O_BDAddress", O_BDAddress);
        objparam[17] = new SqlParameter("@O_BDContactNo", O_BDContactNo);
        objparam[18] = new SqlParameter("@O_BDEmailId", O_BDEmailId);
        objparam[19] = new SqlParameter("@O_BDDesc", O_BDDesc);
        objparam[20] = new SqlParameter("@O_BDCity", O_BDCity);
        objparam[21] = new SqlParameter("@O_BDZip", O_BDZip);
        objparam[22] = new SqlParameter("@O_BDState", O_BDState);
        objparam[23] = new SqlParameter("@pay_mode", pay_mode);
        objparam[24] = new SqlParameter("@grandtotal", grandtotal);
        objparam[25] = new SqlParameter("@gatewayresponse", gatewayresponse);
        objparam[26] = new SqlParameter("@paymentstatus", paymentstatus);
        objparam[27] = new SqlParameter("@FromDate", FromDate);
        // An empty date becomes NULL. Anything else must parse as an en-GB day/month/year date, or
        // funConvertToDBDate throws FormatException and no query runs; for example, day 31 of
        // month 1 comes out as "01/31/" followed by the four-digit year.
        if (string.IsNullOrEmpty(FromDate))
        {
            objparam[27].Value = DBNull.Value;
        }
        else
        {
            objparam[27].Value = funConvertToDBDate(FromDate);
        }
        objparam[28] = new SqlParameter("@ToDate", ToDate);
        if (string.IsNullOrEmpty(ToDate))
        {
            objparam[28].Value = DBNull.Value;
        }
        else
        {
            objparam[28].Value = funConvertToDBDate(ToDate);
        }
        objparam[29] = new SqlParameter("@ShippingCharge", ShippingCharge);
        // ShippingCharge, discount, PaymentWise, Online_Payment and COD_Payment all follow the
        // same rule: empty becomes NULL and any other text is sent unchanged.
        if (string.IsNullOrEmpty(ShippingCharge))
        {
            objparam[29].Value = DBNull.Value;
        }
        objparam[30] = new SqlParameter("@Country", Country);
        objparam[31] = new SqlParameter("@AlterContactNo", AlterContactNo);
        objparam[32] = new SqlParameter("@discount", discount);
        if (string.IsNullOrEmpty(discount))
        {
            objparam[32].Value = DBNull.Value;
        }
        objparam[33] = new SqlParameter("@PaymentWise", PaymentWise);
        if (string.IsNullOrEmpty(PaymentWise))
        {
            objparam[33].Value = DBNull.Value;
        }
        objparam[34] = new SqlParameter("@Online_Payment", Online_Payment);
        if (string.IsNullOrEmpty(Online_Payment))
        {
            objparam[34].Value = DBNull.Value;
        }
        objparam[35] = new SqlParameter("@COD_Payment", COD_Payment);
        if (string.IsNullOrEmpty(COD_Payment))
        {
            objparam[35].Value = DBNull.Value;
        }
        // Runs SP_ClientOrderListMaster_Details as a stored procedure; funPopulateDataSet rethrows
        // any SQL or connection error and closes the connection either way.
        objds = funPopulateDataSet("[SP_ClientOrderListMaster_Details]", objparam, 36);
        return objds;
    }

    /// <summary>
    /// Runs Proc_SaveOrderDetails with single Pid, Qty and Price values. Only Id, ModifiedBy and
    /// PaymentWise become NULL when empty. ShippingCharge and discount reach the procedure as empty
    /// strings here, unlike in ClientOrderListMaster_Details.
    /// </summary>
    public DataSet SaveOrderDetails(string Id, string Name, string Address, string ContactNo, string EmailId, string Desc, string ModifiedBy, string City, string Zip, string Cur_type, string State,
                                        string Lname, string BDName, string BDLName, string BDAddress, string BDContactNo, string BDEmailId, string BDCity, string BDZip, string BDDesc, string BDState, string paymode, string grandtotal,
                                        string gatewayresponse, string paymentstatus, string Pid, string Qty, string Price, string ShippingCharge, string Country, string AlterContactNo, string discount,
                                        string PaymentWise, string Mode)
    {
        DataSet objds;
        // Here the array and the count passed at the end are both 34, and they must stay equal
        // when a parameter is added or removed.
        SqlParameter[] objparam = new SqlParameter[34];

        objparam[0] = new SqlParameter("@Id", Id);
        if (string.IsNullOrEmpty(Id))
        {
            objparam[0].Value = DBNull.Value;
        }
        objparam[1] = new SqlParameter("@Name", Name);
        objparam[2] = new SqlParameter("@Address", Address);
        objparam[3] = new SqlParameter("@ContactNo", ContactNo);
        objparam[4] = new SqlParameter("@EmailId", EmailId);
        objparam[5] = new SqlParameter("@Desc", Desc);
        objparam[6] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            objparam[6].Value = DBNull.Value;
        }
        objparam[7] = new SqlParameter("@City", City);
        objparam[8] = new SqlParameter("@Zip", Zip);
        objparam[9] = new SqlParameter("@Cur_type", Cur_type);
        objparam[10] = new SqlParameter("@State", State);
        objparam[11] = new SqlParameter("@Lname", Lname);
        objparam[12] = new SqlParameter("@BDName", BDName);
        objparam[13] = new SqlParameter("@BDLName", BDLName);
        objparam[14] = new SqlParameter("@BDAddress", BDAddress);
        objparam[15] = new SqlParameter("@BDContactNo", BDContactNo);
        objparam[16] = new SqlParameter("@BDEmailId", BDEmailId);
        objparam[17] = new SqlParameter("@BDCity", BDCity);
        objparam[18] = new SqlParameter("@BDZip", BDZip);
        objparam[19] = new SqlParameter("@BDDesc", BDDesc);
        objparam[20] = new SqlParameter("@BDState", BDState);
        objparam[21] = new SqlParameter("@paymode", paymode);
        objparam[22] = new SqlParameter("@grandtotal", grandtotal);
        objparam[23] = new SqlParameter("@gatewayresponse", gatewayresponse);
        objparam[24] = new SqlParameter("@paymentstatus", paymentstatus);
        // One product line per call: Pid, Qty and Price are single strings, not a serialised
        // DataSet as in ClientOrderListMaster_Details.
        objparam[25] = new SqlParameter("@Pid", Pid);
        objparam[26] = new SqlParameter("@Qty", Qty);
        objparam[27] = new SqlParameter("@Price", Price);
        objparam[28] = new SqlParameter("@ShippingCharge", ShippingCharge);
        objparam[29] = new SqlParameter("@Country", Country);
        objparam[30] = new SqlParameter("@AlterContactNo", AlterContactNo);
        objparam[31] = new SqlParameter("@discount", discount);
        objparam[32] = new SqlParameter("@PaymentWise", PaymentWise);
        if (string.IsNullOrEmpty(PaymentWise))
        {
            objparam[32].Value = DBNull.Value;
        }
        objparam[33] = new SqlParameter("@Mode", Mode);
        // Returns the result sets of Proc_SaveOrderDetails as filled by funPopulateDataSet, and
        // database errors propagate to the caller.
        objds = funPopulateDataSet("[Proc_SaveOrderDetails]", objparam, 34);
        return objds;
    }
}
