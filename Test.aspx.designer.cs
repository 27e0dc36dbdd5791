public partial class Test
{
    protected global::System.Web.UI.WebControls.TextBox txtsend;

    protected global::System.Web.UI.WebControls.Button btnsend;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
