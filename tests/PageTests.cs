/*
 * Drives admin and public pages through the shared Site browser and checks what they visibly do. A
 * refresh button clears the search boxes, a package check raises an alert until a box is ticked,
 * and an enquiry post leaves one mail for the admin and one for the sender in the mail directory.
 */
using Xunit;

public class PageTests
{
    [Fact]
    public void OrderListRefreshEmptiesTheSearchFields()
    {
        var site = Site.Admin().Get("Admin/OrderList.aspx");
        // The four boxes are filled in the same post as the refresh click, so empty values
        // afterwards show that the server cleared them.
        site.Click("btnRefresh", ("txtOrderCode", "ORD1"), ("txtPName", "Bitumen"), ("txtFromDt", "01/01/2026"), ("txtToDt", "31/01/2026"));
        Assert.Equal(new[] { "", "", "", "" }, new[] { "txtOrderCode", "txtPName", "txtFromDt", "txtToDt" }.Select(site.Value));
    }

    [Fact]
    public void PackageCheckNeedsOneBox()
    {
        var site = Site.Admin().Get("Admin/test.aspx");
        Assert.Equal("Invalid..", site.Click("btnSave").Alerts);
        Assert.Equal("", site.Click("btnSave", ("ChkBulk", "on")).Alerts);
    }

    [Fact]
    public void EnquiryPageMailsTheAdminAndThanksTheSender()
    {
        // A unique sender keeps the single-thanks-mail check true across runs, since MailsTo reads
        // every mail stored so far.
        string sender = Site.Unique("ann") + "@shop.example";
        int before = Site.MailsTo("orders@shop.example").Count;
        new Site().Get("Test.aspx").Submit("btnsend", new() { ["txtsend"] = "Ann <" + sender + ">" });
        var admin = Site.MailsTo("orders@shop.example");
        Assert.Equal(before + 1, admin.Count);
        Assert.Contains(admin, m => m.Contains("Subject: New Enquiry") && m.Contains("Name: Ann &lt;" + sender + "&gt;"));
        var thanks = Assert.Single(Site.MailsTo(sender));
        Assert.Contains("Subject: Thank You For Your Enquiry", thanks);
        Assert.Contains("Dear Ann &lt;" + sender + "&gt;,", thanks);
    }
}
