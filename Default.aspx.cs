/*
 * Sends every request for the default page straight to Admin/Login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Redirect("Admin/Login.aspx");
    }

}
