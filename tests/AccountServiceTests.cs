/*
 * Drives the account calls of the JSON service through Site.Json: sign-up, login, profile update,
 * password change and password recovery. Each reply is unwrapped by Result into its Result array
 * and judged by the success text of its first row; other test classes reuse Result. Each test
 * makes its own email with Site.Unique and signs it up first, because login, change and recovery
 * all look the account up by that email.
 */
using System.Text.Json;
using Xunit;

public class AccountServiceTests
{
    readonly Site app = new();

    /// <summary>
    /// GetProperty throws if the reply has no Result member, and EnumerateArray throws if Result is
    /// not an array.
    /// </summary>
    public static JsonElement[] Result(string json) =>
        JsonDocument.Parse(json).RootElement.GetProperty("Result").EnumerateArray().ToArray();

    /// <summary>
    /// An empty array makes rows[0] throw, so this only works on replies that carry at least one
    /// row.
    /// </summary>
    static string Status(JsonElement[] rows) => rows[0].GetProperty("success").GetString();

    /// <summary>
    /// Posts to "SginUp" with fixed profile fields; only the email and the password vary, and the
    /// password defaults to the one later tests log in with.
    /// </summary>
    string SignUp(string email, string password = "pw#1") => Status(Result(app.Json("SginUp", new()
    {
        ["Name"] = "Ann", ["Password"] = password, ["EmailId"] = email, ["MobileNo"] = "9800000001", ["GSTNo"] = "24AAA",
        ["UAddress"] = "1 Ring Road", ["UCity"] = "Surat", ["UState"] = "Gujarat", ["UType"] = "Dealer", ["DAddress"] = "Dock 4",
    })));

    JsonElement[] Login(string email, string password) =>
        Result(app.Json("LoginDetails", new() { ["EmailId"] = email, ["Password"] = password }));

    [Fact]
    public void SignUpLogInAndUpdateTheProfile()
    {
        string email = Site.Unique("ann") + "@app.example";
        Assert.Equal("success", SignUp(email));
        // Signing up the same email a second time is refused with this message, not with success.
        Assert.Equal("Email Id is already registered", SignUp(email));

        // A successful login row carries the status together with profile columns such as UName,
        // UCity and UId.
        var user = Login(email, "pw#1")[0];
        Assert.Equal(("success", "Ann", "Surat"), (Status(new[] { user }), user.GetProperty("UName").GetString(), user.GetProperty("UCity").GetString()));
        Assert.Equal("Invalid Email Id or Password", Status(Login(email, "wrong")));

        // The update's own reply is not checked; a fresh login afterwards confirms the stored
        // name, city and delivery address.
        app.Json("UpdateUserProfile", new()
        {
            ["Id"] = user.GetProperty("UId").GetInt32().ToString(), ["Name"] = "Ann B", ["EmailId"] = email, ["MobileNo"] = "9800000002",
            ["GSTNo"] = "24BBB", ["UAddress"] = "2 Ring Road", ["UCity"] = "Vadodara", ["UState"] = "Gujarat", ["DAddress"] = "Dock 5",
        });
        user = Login(email, "pw#1")[0];
        Assert.Equal(("Ann B", "Vadodara", "Dock 5"), (user.GetProperty("UName").GetString(), user.GetProperty("UCity").GetString(), user.GetProperty("DAddress").GetString()));
    }

    [Fact]
    public void ChangePasswordNeedsTheOldOne()
    {
        string email = Site.Unique("bob") + "@app.example";
        SignUp(email);
        // The lambda fixes the email and the new password, so only the old password varies; the
        // wrong one must be refused before the right one is used.
        var change = (string old) => Status(Result(app.Json("ChangePassword", new() { ["EmailId"] = email, ["OldPassword"] = old, ["NewPassword"] = "new#2" })));
        Assert.Equal("Old Password is Wrong", change("nope"));
        Assert.Equal("success", change("pw#1"));
        Assert.Equal("success", Status(Login(email, "new#2")));
        // Once changed, the previous password no longer logs in.
        Assert.Equal("Invalid Email Id or Password", Status(Login(email, "pw#1")));
    }

    [Fact]
    public void ForgotPasswordMailsTheAccount()
    {
        string email = Site.Unique("cy") + "@app.example";
        SignUp(email, "kept#3");
        Assert.Equal("success", Status(Result(app.Json("ForgotPassword", new() { ["EmailId"] = email }))));
        // Assert.Single demands exactly one mail to the account, so a duplicate send fails the
        // test.
        var mail = Assert.Single(Site.MailsTo(email));
        Assert.Contains("Dear Ann,", mail);
        Assert.Contains("Email: " + email, mail);
        Assert.Contains("Password: kept#3", mail);

        string unknown = Site.Unique("nobody") + "@app.example";
        Assert.Equal("Email Id is not registered", Status(Result(app.Json("ForgotPassword", new() { ["EmailId"] = unknown }))));
        Assert.Empty(Site.MailsTo(unknown));

        // The address has a dot where the others have an @; sign-up still accepts it, yet
        // ForgotPassword answers "0" instead of success or the not-registered message.
        string mistyped = Site.Unique("dee") + ".app.example";
        SignUp(mistyped);
        Assert.Equal("0", Status(Result(app.Json("ForgotPassword", new() { ["EmailId"] = mistyped }))));
    }
}
