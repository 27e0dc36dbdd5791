public partial class Admin_Login
{
    protected global::System.Web.UI.WebControls.TextBox txtUserName;

    protected global::System.Web.UI.WebControls.TextBox txtPassword;

    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
