/*
 * Redirects to login without a session user; the refresh button clears the order code, name and
 * date search boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_OrderList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserId"] == null)
        {
            Response.Redirect("Login.aspx");
        }
    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        ClearAll();
    }
    public void ClearAll()
    {
        txtOrderCode.Text = txtPName.Text = txtFromDt.Text = txtToDt.Text = "";
    }
}
