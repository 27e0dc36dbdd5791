/*
 * Exercises the admin password change and the forgot-password mail against the running site.
 * Change fills the three password boxes of the change page and posts its save button. It returns
 * the same Site, so each test reads the resulting alert from it.
 */
using Xunit;

public class PasswordTests
{
    static Site Change(Site site, string old, string pass, string confirm) =>
        site.Get("Admin/ChangePassword.aspx").Submit("ctl00$ContentPlaceHolder1$btnSave", new()
        {
            ["ctl00$ContentPlaceHolder1$txtOldPswd"] = old,
            ["ctl00$ContentPlaceHolder1$txtNewPswd"] = pass,
            ["ctl00$ContentPlaceHolder1$txtConfPswd"] = confirm,
        });

    [Fact]
    public void ChangePasswordTakesTheNewOneOnly()
    {
        var site = Change(Site.Admin(), "admin@123", "secret#2", "secret#2");
        Assert.Equal("Password Changed Successfully", site.Alerts);
        // The finally block restores the original password even when an assertion fails, because
        // every later test logs in through Site.Admin with it.
        try
        {
            Assert.EndsWith("ProductHistory.aspx", Site.Login("secret#2").Address.AbsolutePath);
            // After the change the old password must be refused.
            Assert.Equal("Invalid User Name or Password", Site.Login("admin@123").Alerts);
        }
        finally
        {
            Assert.Equal("Password Changed Successfully", Change(site, "secret#2", "admin@123", "admin@123").Alerts);
        }
    }

    [Fact]
    public void WrongOldPasswordOrMismatchedConfirmationChangesNothing()
    {
        var site = Change(Site.Admin(), "not-it", "other#1", "other#1");
        Assert.Equal("Old Password is Wrong", site.Alerts);
        // Only the confirmation differs here, so the mismatch check, not the old-password check,
        // is what refuses this attempt.
        Change(site, "admin@123", "other#1", "other#2");
        Assert.Equal("Confirm Password is Mismathed with New Password", site.Alerts);
        // Logging in again with the original password asserts that neither refused attempt changed
        // it.
        Site.Admin();
    }

    [Fact]
    public void ForgotPasswordMailsTheAdmin()
    {
        // Counting before and after isolates this test's mail, because the mail directory keeps
        // every earlier message.
        int before = Site.MailsTo("admin@shop.example").Count;
        var site = new Site().Get("Admin/ForgotPassword.aspx")
            .Submit("btnsubmit", new() { ["txtuName"] = "admin", ["txtemail"] = "admin@shop.example" });
        Assert.Contains("Password has been sent to your Email Id", site.Html);
        var mails = Site.MailsTo("admin@shop.example");
        Assert.Equal(before + 1, mails.Count);
        Assert.Contains(mails, m => m.Contains("Password: admin@123"));
    }

    [Fact]
    public void ForgotPasswordRefusesAnUnknownEmail()
    {
        var site = new Site().Get("Admin/ForgotPassword.aspx")
            .Submit("btnsubmit", new() { ["txtuName"] = "x", ["txtemail"] = "nobody@shop.example" });
        Assert.Contains("Email Id is not registered", site.Html);
        // An unknown address gets no mail at all.
        Assert.Empty(Site.MailsTo("nobody@shop.example"));
    }
}
