public class _Default : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
        // Ends the response at once, so code after this never runs. The relative path resolves
        // from this page's folder.
        Response.Redirect("Admin/Login.aspx");
    }
}
