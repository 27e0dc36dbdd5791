/*
 * Records one payment transaction response by mapping 46 string fields onto the parameters of the
 * TR_Transaction_Response stored procedure. The fields include order, tracking and bank reference
 * ids, status, amount, billing and delivery details, offer data and merchant params. The inherited
 * funPopulateDataSet runs the procedure and returns its result sets as a DataSet, rethrowing any
 * database error. Seven fields become database NULL when empty, and the rest, dates and amounts
 * included, go through as the text received.
 */
using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Summary description for TransactionResponse
/// </summary>
public class TransactionResponse : Connection
{
	/// <summary>
	/// No setup is needed; the Connection base already prepares the command, adapter and connection
	/// this instance uses.
	/// </summary>
	public TransactionResponse()
	{
	}

    public DataSet TR_Transaction_Response(string Pesponse_Id, string OId, string order_id, string tracking_id, string bank_ref_no, string order_status, string failure_message, string payment_mode, string card_name, string status_code, string status_message,
                                            string currency, string amount, string billing_name, string billing_address, string billing_city, string billing_state, string billing_zip, string billing_country, string billing_tel, string billing_email, string delivery_name, string delivery_address,
                                            string delivery_city, string delivery_state, string delivery_zip, string delivery_country, string delivery_tel, string merchant_param1, string merchant_param2, string merchant_param3, string merchant_param4, string merchant_param5, 
                                            string vault, string offer_type, string offer_code, string discount_value, string mer_amount, string eci_value, string retry, string response_code, string billing_notes, string trans_date, string bin_country, 
                                            string OrderWise, string Mode)
    {
        DataSet objds;
        // The 46 slots match the count passed to funPopulateDataSet, which copies only that many
        // entries onto the command, so adding a field means growing both.
        SqlParameter[] objparam = new SqlParameter[46];

        objparam[0] = new SqlParameter("@Pesponse_Id", Pesponse_Id);
        // An empty Pesponse_Id or OId reaches the procedure as NULL instead of as empty text.
        if (string.IsNullOrEmpty(Pesponse_Id))
        {
            objparam[0].Value = DBNull.Value;
        }
        objparam[1] = new SqlParameter("@OId", OId);
        if (string.IsNullOrEmpty(OId))
        {
            objparam[1].Value = DBNull.Value;
        }
        objparam[2] = new SqlParameter("@order_id", order_id);
        objparam[3] = new SqlParameter("@tracking_id", tracking_id);
        objparam[4] = new SqlParameter("@bank_ref_no", bank_ref_no);
        objparam[5] = new SqlParameter("@order_status", order_status);
        objparam[6] = new SqlParameter("@failure_message", failure_message);
        objparam[7] = new SqlParameter("@payment_mode", payment_mode);
        objparam[8] = new SqlParameter("@card_name", card_name);
        objparam[9] = new SqlParameter("@status_code", status_code);
        // status_code, amount, discount_value and mer_amount follow the same rule: empty becomes
        // NULL and any other text passes unchanged, so these fields never reach the procedure as
        // empty strings.
        if (string.IsNullOrEmpty(status_code))
        {
            objparam[9].Value = DBNull.Value;
        }
        objparam[10] = new SqlParameter("@status_message", status_message);
        objparam[11] = new SqlParameter("@currency", currency);
        objparam[12] = new SqlParameter("@amount", amount);
        if (string.IsNullOrEmpty(amount))
        {
            objparam[12].Value = DBNull.Value;
        }
        objparam[13] = new SqlParameter("@billing_name", billing_name);
        objparam[14] = new SqlParameter("@billing_address", billing_address);
        objparam[15] = new SqlParameter("@billing_city", billing_city);
        objparam[16] = new SqlParameter("@billing_state", billing_state);
        objparam[17] = new SqlParameter("@billing_zip", billing_zip);
        objparam[18] = new SqlParameter("@billing_country", billing_country);
        objparam[19] = new SqlParameter("@billing_tel", billing_tel);
        objparam[20] = new SqlParameter("@billing_email", billing_email);
        objparam[21] = new SqlParameter("@delivery_name", delivery_name);
        objparam[22] = new SqlParameter("@delivery_address", delivery_address);
        objparam[23] = new SqlParameter("@delivery_city", delivery_city);
        objparam[24] = new SqlParameter("@delivery_state", delivery_state);
        objparam[25] = new SqlParameter("@delivery_zip", delivery_zip);
        objparam[26] = new SqlParameter("@delivery_country", delivery_country);
        objparam[27] = new SqlParameter("@delivery_tel", delivery_tel);
        // The five merchant_param values are forwarded in order without checks, and an empty one
        // stays an empty string rather than NULL.
        objparam[28] = new SqlParameter("@merchant_param1", merchant_param1);
        objparam[29] = new SqlParameter("@merchant_param2", merchant_param2);
        objparam[30] = new SqlParameter("@merchant_param3", merchant_param3);
        objparam[31] = new SqlParameter("@merchant_param4", merchant_param4);
        objparam[32] = new SqlParameter("@merchant_param5", merchant_param5);
        objparam[33] = new SqlParameter("@vault", vault);
        objparam[34] = new SqlParameter("@offer_type", offer_type);
        objparam[35] = new SqlParameter("@offer_code", offer_code);
        objparam[36] = new SqlParameter("@discount_value", discount_value);
        if (string.IsNullOrEmpty(discount_value))
        {
            objparam[36].Value = DBNull.Value;
        }
        objparam[37] = new SqlParameter("@mer_amount", mer_amount);
        if (string.IsNullOrEmpty(mer_amount))
        {
            objparam[37].Value = DBNull.Value;
        }
        objparam[38] = new SqlParameter("@eci_value", eci_value);
        objparam[39] = new SqlParameter("@retry", retry);
        objparam[40] = new SqlParameter("@response_code", response_code);
        objparam[41] = new SqlParameter("@billing_notes", billing_notes);
        // trans_date is passed as received, without the funConvertToDBDate reshaping that
        // ClsClientOrderList applies to its date filters.
        objparam[42] = new SqlParameter("@trans_date", trans_date);
        objparam[43] = new SqlParameter("@bin_country", bin_country);
        objparam[44] = new SqlParameter("@OrderWise", OrderWise);
        if (string.IsNullOrEmpty(OrderWise))
        {
            objparam[44].Value = DBNull.Value;
        }
        // Mode is passed as given, even when it is empty.
        objparam[45] = new SqlParameter("@Mode", Mode);
       // Any SQL or connection error propagates from funPopulateDataSet, which closes the
       // connection in its finally block either way.
       objds = funPopulateDataSet("[TR_Transaction_Response]", objparam, 46);
        return objds;
    }
}
