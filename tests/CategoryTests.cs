/*
 * Exercises the admin sub category page: saving, listing, searching by text or category, editing,
 * deleting ticked rows and refusing duplicates. Each test opens the page through an admin Site,
 * and every Click posts the form and leaves the reply in Html and Alerts for the following
 * asserts.
 */
using Xunit;

public class CategoryTests
{
    /// <summary>
    /// Returns the Site so that Alerts can be read straight after the save.
    /// </summary>
    static Site Add(Site site, string category, string name) =>
        site.Click("btnSave", ("ddlcategory", category), ("txtSubCategoryName", name));

    [Fact]
    public void AddedSubcategoriesAreListedSearchedAndRefreshed()
    {
        var site = Site.Admin().Get("Admin/Category.aspx");
        string drums = Site.Unique("Drums"), cans = Site.Unique("Cans");
        Assert.Equal("Sub Category Saved Successfully", Add(site, "1", drums).Alerts);
        Assert.Equal("Sub Category Saved Successfully", Add(site, "2", cans).Alerts);
        // The row must show the name followed by the category name in the next cell; category 1
        // lists as Bitumen and category 2 as Emulsion.
        Assert.Matches(drums + "</td><td>Bitumen", site.Html);
        Assert.Matches(cans + "</td><td>Emulsion", site.Html);

        site.Click("btnSearch", ("txtSubCategory", drums));
        Assert.Contains(drums, site.Html);
        Assert.DoesNotContain(cans, site.Html);
        // The text box is cleared so that only the dropdown filters; value 2 is the category the
        // Cans row was saved under.
        site.Click("btnSearch", ("txtSubCategory", ""), ("ddlSubCategory", "2"));
        Assert.Contains(cans, site.Html);
        Assert.DoesNotContain(drums, site.Html);
        // Refresh drops both filters, so both rows show again.
        site.Click("btnRefresh");
        Assert.Contains(cans, site.Html);
        Assert.Contains(drums, site.Html);
    }

    [Fact]
    public void EditLoadsTheRowAndUpdateSavesIt()
    {
        var site = Site.Admin().Get("Admin/Category.aspx");
        string name = Site.Unique("Pails"), renamed = Site.Unique("Buckets");
        Add(site, "3", name);
        site.Submit(site.RowButton(name, "Edit"));
        Assert.Equal(name, site.Value("txtSubCategoryName"));
        Assert.Equal("3", site.Value("ddlcategory"));
        Assert.Contains("value=\"Update\"", site.Html);
        // Only the name is sent; the category keeps the value the Edit loaded, and the button then
        // saves as an update.
        site.Click("btnSave", ("txtSubCategoryName", renamed));
        Assert.Equal("Sub Category Updated Successfully", site.Alerts);
        Assert.Contains(renamed, site.Html);
        // Matching the name followed by "<" catches it only where it ends an element's text.
        Assert.DoesNotContain(name + "<", site.Html);
    }

    [Fact]
    public void TickedRowsAreDeletedAndNoTickIsRefused()
    {
        var site = Site.Admin().Get("Admin/Category.aspx");
        string a = Site.Unique("Old"), b = Site.Unique("Older");
        Add(site, "4", a);
        Add(site, "4", b);
        // With no box ticked, the delete is refused and both rows stay listed.
        site.Click("btnDelete");
        Assert.Equal("Please Check Atleast One Category For Delete...", site.Alerts);
        Assert.Contains(a, site.Html);
        site.Submit(Site.P + "btnDelete", new() { [site.RowBox(a)] = "on", [site.RowBox(b)] = "on" });
        Assert.Equal("Sub Category Deleted Successfully", site.Alerts);
        Assert.DoesNotContain(a, site.Html);
        Assert.DoesNotContain(b, site.Html);
    }

    [Fact]
    public void ARefusedSaveSavesNothing()
    {
        var site = Site.Admin().Get("Admin/Category.aspx");
        string name = Site.Unique("Tins");
        Add(site, "5", name);
        Assert.Equal("Sub Category already exists", Add(site, "5", name).Alerts);
        site.Click("btnSearch", ("txtSubCategory", name));
        // After the refused duplicate, exactly one cell holds the name.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(site.Html, name + "</td>"));
    }
}
