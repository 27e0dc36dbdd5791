/*
 * Checks the admin login gate: the root address leads to the login form, and a wrong password is
 * refused. Pages stay closed to a visitor who has not logged in or has signed out. Every check
 * reads the address the Site ended on after redirects.
 */
using Xunit;

public class LoginTests
{
    [Fact]
    public void RootRedirectsToTheLoginForm()
    {
        var site = new Site().Get("");
        Assert.EndsWith("/Admin/Login.aspx", site.Address.AbsolutePath);
        Assert.Contains("name=\"txtUserName\"", site.Html);
        Assert.Contains("type=\"password\" name=\"txtPassword\"", site.Html);
        Assert.Contains("name=\"btnSubmit\"", site.Html);
    }

    [Fact]
    public void AdminLogsInToProductHistory()
    {
        var site = Site.Admin();
        // Site.Admin must end on a page outside the login form.
        Assert.DoesNotContain("Login", site.Address.AbsolutePath);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var site = new Site().Get("Admin/Login.aspx");
        site.Submit("btnSubmit", new() { ["txtUserName"] = "admin", ["txtPassword"] = "wrong" });
        Assert.Equal("Invalid User Name or Password", site.Alerts);
        // After a refused login, a protected page sends the visitor back to the login form.
        site.Get("Admin/ProductHistory.aspx");
        Assert.EndsWith("/Admin/Login.aspx", site.Address.AbsolutePath);
    }

    [Fact]
    public void SignOutEndsTheSession()
    {
        var site = Site.Admin();
        site.Get("Admin/SignOut.aspx");
        Assert.EndsWith("/Admin/Login.aspx", site.Address.AbsolutePath);
        // After sign-out, the same protected page redirects to the login form again.
        site.Get("Admin/ProductHistory.aspx");
        Assert.EndsWith("/Admin/Login.aspx", site.Address.AbsolutePath);
    }
}
