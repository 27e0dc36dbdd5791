public partial class Admin_ProductHistory
{
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;

    protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;

    protected global::System.Web.UI.WebControls.TextBox txtProduct;

    protected global::System.Web.UI.WebControls.Label lblCategory;

    protected global::System.Web.UI.WebControls.Button btnDelete;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divgrdProduct;

    protected global::System.Web.UI.WebControls.GridView grdProduct;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNewArrival;

    protected global::System.Web.UI.WebControls.GridView grdNewArrival;
}
