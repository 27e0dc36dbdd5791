public partial class _Default : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Reads Context.Profile on every access and casts it, so a profile of another type makes this
    /// getter throw InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Read from the current request's Context on each access.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
