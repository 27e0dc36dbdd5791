public partial class Admin_Product
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnPrd_Id;

    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;

    protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;

    protected global::System.Web.UI.WebControls.TextBox txtProductName;

    protected global::System.Web.UI.WebControls.TextBox txtDescription;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trLocation;

    protected global::System.Web.UI.WebControls.TextBox txtLocation;

    protected global::System.Web.UI.WebControls.CheckBox chkKG;

    protected global::System.Web.UI.WebControls.CheckBox Chk5ltr;

    protected global::System.Web.UI.WebControls.CheckBox Chk20ltr;

    protected global::System.Web.UI.WebControls.CheckBox Chk35ltr;

    protected global::System.Web.UI.WebControls.CheckBox ChkBarrel;

    protected global::System.Web.UI.WebControls.CheckBox ChkBulk;

    protected global::System.Web.UI.WebControls.CheckBox ChkUnit;

    protected global::System.Web.UI.WebControls.TextBox txtMinQty;

    protected global::System.Web.UI.WebControls.TextBox txtBasicPrice;

    protected global::System.Web.UI.WebControls.TextBox txtBarrelCost;

    protected global::System.Web.UI.WebControls.TextBox txtCGST;

    protected global::System.Web.UI.WebControls.TextBox txtSGST;

    protected global::System.Web.UI.WebControls.TextBox txtIGST;

    protected global::System.Web.UI.WebControls.CheckBox chk_stock;

    protected global::System.Web.UI.WebControls.CheckBox ChkNewArrival;

    protected global::System.Web.UI.WebControls.FileUpload FU_IMG;

    protected global::System.Web.UI.WebControls.Image img;

    protected global::System.Web.UI.WebControls.HyperLink hl1;

    protected global::System.Web.UI.WebControls.FileUpload FU_PDF;

    protected global::System.Web.UI.WebControls.HyperLink hl2;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnClear;
}
