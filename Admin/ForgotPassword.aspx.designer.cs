public partial class Admin_ForgotPassword
{
    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.TextBox txtuName;

    protected global::System.Web.UI.WebControls.TextBox txtemail;

    protected global::System.Web.UI.WebControls.Button btnsubmit;
}
