/*
 * Wraps the stored procedure [PRODUCT_DETAILS] in one method that turns seven string arguments
 * into SQL parameters and returns the DataSet produced by funPopulateDataSet, inherited from
 * Connection.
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

public class CLSProduct : Connection
{
    public CLSProduct()
    {

    }

    public DataSet Master_Details(string ID, string Parem1, string Parem2, string Parem3, string Parem4, string Parem5, string Mode)
    {
        DataSet ds;
        SqlParameter[] param = new SqlParameter[7];

        param[0] = new SqlParameter("@ID", ID);
        if (string.IsNullOrEmpty(ID)) param[0].Value = DBNull.Value;

        param[1] = new SqlParameter("@Parem1", Parem1);
        if (string.IsNullOrEmpty(Parem1)) param[1].Value = DBNull.Value;
        param[2] = new SqlParameter("@Parem2", Parem2);
        if (string.IsNullOrEmpty(Parem2)) param[2].Value = DBNull.Value;
        param[3] = new SqlParameter("@Parem3", Parem3);
        if (string.IsNullOrEmpty(Parem3)) param[3].Value = DBNull.Value;
        param[4] = new SqlParameter("@Parem4", Parem4);
        if (string.IsNullOrEmpty(Parem4)) param[4].Value = DBNull.Value;
        param[5] = new SqlParameter("@Parem5", Parem5);
        if (string.IsNullOrEmpty(Parem5)) param[5].Value = DBNull.Value;

        param[6] = new SqlParameter("@Mode", Mode);
        // The count 7 matches the length of param.
        ds = funPopulateDataSet("[PRODUCT_DETAILS]", param, 7);
        return ds;
    }
}
