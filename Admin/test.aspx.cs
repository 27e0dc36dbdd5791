using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Test : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Server validator that passes when at least one of the seven checkboxes is checked. It starts
    /// from false, and each checked box sets true, so the order of checks does not matter.
    /// </summary>
    protected void CheckValidate(object source, ServerValidateEventArgs args)
    {

        args.IsValid = false;
        if (chkKG.Checked)
        {
            args.IsValid = true;
        }
        if (Chk5ltr.Checked)
        {
            args.IsValid = true;
        }
        if (Chk20ltr.Checked)
        {
            args.IsValid = true;
        }
        if (Chk35ltr.Checked)
        {
            args.IsValid = true;
        }
        if (ChkBarrel.Checked)
        {
            args.IsValid = true;
        }
        if (ChkBulk.Checked)
        {

            args.IsValid = true;
        }
        if (ChkUnit.Checked)
        {

            args.IsValid = true;
        }

      
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Page.IsValid reflects CheckValidate. A valid page just returns, and the block below runs
        // only when no box is checked, showing an alert.
        if (Page.IsValid)
        {
            return;
        }
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "SuccessPopUp", "alert('Invalid..')", true);
        }
    }
 
}
