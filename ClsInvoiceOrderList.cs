/*
 * Sends one invoice line, with its customer, tax and total figures, to the
 * Invoice_SaveOrderDetails stored procedure and returns the DataSet the inherited
 * funPopulateDataSet fills from it. Only Invoice_Id and ModifiedBy turn into database NULL when
 * empty; every other value, amounts included, goes through as the given text.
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
/// Summary description for ClsInvoiceOrderList
/// </summary>
public class ClsInvoiceOrderList : Connection
{
    public ClsInvoiceOrderList()
    {
    }

    public DataSet SaveInvoiceOrderDetails(string Invoice_Id, string customer_name, string shipping_address, string billing_address, string Email_Id, string customer_GSTNo, string Placeofsupply,
                                                string Taxable_Amount, string Total_tax, string Transport_charge, string Invoice_Total, string Pid, string Qty, string Price, 
                                                 string I_CGST, string I_SGST, string I_Total, string ModifiedBy, string Mode)
    {
        DataSet objds;
        // The 19 slots here must match the count of 19 passed to funPopulateDataSet, which adds
        // only that many entries to the command.
        SqlParameter[] objparam = new SqlParameter[19];

        objparam[0] = new SqlParameter("@Invoice_Id", Invoice_Id);
        // A missing Invoice_Id reaches the procedure as NULL instead of an empty string.
        if (string.IsNullOrEmpty(Invoice_Id))
        {
            objparam[0].Value = DBNull.Value;
        }
        objparam[1] = new SqlParameter("@customer_name", customer_name);
        objparam[2] = new SqlParameter("@shipping_address", shipping_address);
        objparam[3] = new SqlParameter("@billing_address", billing_address);
        objparam[4] = new SqlParameter("@Email_Id", Email_Id);
        objparam[5] = new SqlParameter("@customer_GSTNo", customer_GSTNo);
        objparam[6] = new SqlParameter("@Placeofsupply", Placeofsupply);
        objparam[7] = new SqlParameter("@Taxable_Amount", Taxable_Amount);
        objparam[8] = new SqlParameter("@Total_tax", Total_tax);
        objparam[9] = new SqlParameter("@Transport_charge", Transport_charge);
        objparam[10] = new SqlParameter("@Invoice_Total", Invoice_Total);
        // Pid, Qty and Price describe one product line, and I_CGST, I_SGST and I_Total go beside
        // it as separate text values; nothing here computes them or checks them against
        // Taxable_Amount or Invoice_Total.
        objparam[11] = new SqlParameter("@Pid", Pid);
        objparam[12] = new SqlParameter("@Qty", Qty);
        objparam[13] = new SqlParameter("@Price", Price);
        objparam[14] = new SqlParameter("@I_CGST", I_CGST);
        objparam[15] = new SqlParameter("@I_SGST", I_SGST);
        objparam[16] = new SqlParameter("@I_Total", I_Total);
        objparam[17] = new SqlParameter("@ModifiedBy", ModifiedBy);
        if (string.IsNullOrEmpty(ModifiedBy))
        {
            objparam[17].Value = DBNull.Value;
        }
        objparam[18] = new SqlParameter("@Mode", Mode);
        objds = funPopulateDataSet("[Invoice_SaveOrderDetails]", objparam, 19);
        return objds;
    }
}
