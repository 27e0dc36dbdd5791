public partial class Admin_NewsEvent
{
    protected global::System.Web.UI.WebControls.Label lblNEId;

    protected global::System.Web.UI.WebControls.TextBox txtTitle;

    protected global::System.Web.UI.WebControls.TextBox txtDt;

    protected global::System.Web.UI.WebControls.TextBox txtDisc;

    protected global::System.Web.UI.WebControls.FileUpload imgUpload;

    protected global::System.Web.UI.WebControls.HyperLink hl1;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Label lblTitle;

    protected global::System.Web.UI.WebControls.GridView grdNE;
}
