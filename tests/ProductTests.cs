/*
 * Tests the admin product form and the product history grid end to end. Products are saved through
 * the posted form, then checked in the database through Site.Sql and as uploaded files under the
 * web directory. Save is the shared path: it first switches the category with a postback when
 * needed, so that category-dependent controls exist, then posts every field and both file inputs
 * as multipart. Products get unique names so that Id can find them by name.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ProductTests
{
    /// <summary>
    /// The smallest bytes that start and end like a PDF. They serve as the valid PDF upload and,
    /// under other file names, as an invalid image or document.
    /// </summary>
    static readonly byte[] Pdf = "%PDF-1.4\n%%EOF\n"u8.ToArray();
    /// <summary>
    /// An empty, nameless file part, so both file inputs are present in the multipart body without
    /// a chosen file.
    /// </summary>
    static readonly (string, byte[]) None = ("", Array.Empty<byte>());

    /// <summary>Fills the product form and saves it; packages are the check boxes' ids.</summary>
    public static Site Save(Site site, string name, string category, string[] packages, (string, byte[])? image = null,
        (string, byte[])? pdf = null, string location = null, bool newArrival = true, string subCategory = null)
    {
        // A null value, as for an unticked new-arrival box, makes Submit drop the field the way a
        // browser omits an unchecked box.
        var fields = new Dictionary<string, string>
        {
            [Site.P + "txtProductName"] = name, [Site.P + "txtDescription"] = "About " + name, [Site.P + "txtMinQty"] = "10",
            [Site.P + "txtBasicPrice"] = "250.5", [Site.P + "txtBarrelCost"] = "40", [Site.P + "txtCGST"] = "9",
            [Site.P + "txtSGST"] = "9", [Site.P + "txtIGST"] = "18", [Site.P + "chk_stock"] = "on",
            [Site.P + "ChkNewArrival"] = newArrival ? "on" : null,
        };
        // The category change posts back with __EVENTTARGET on the drop-down, so the page rebuilds
        // the sub-category list and, for category 1, the location box before the real save.
        if (site.Value("ddlCategory") != category)
            site.Submit(null, new() { [Site.P + "ddlCategory"] = category }, Site.P + "ddlCategory");
        // The sub-category is chosen by its shown text. Its numeric option value is read from the
        // refreshed page, and an unknown name yields an empty string.
        if (subCategory != null) fields[Site.P + "ddlSubCategory"] = Regex.Match(site.Html, "value=\"(\\d+)\">" + subCategory + "<").Groups[1].Value;
        if (location != null) fields[Site.P + "txtLocation"] = location;
        foreach (var p in packages) fields[Site.P + p] = "on";
        // A missing image or PDF argument falls back to None, so the post is always multipart with
        // both inputs.
        return site.Submit(Site.P + "btnSave", fields, files: new() { [Site.P + "FU_IMG"] = image ?? None, [Site.P + "FU_PDF"] = pdf ?? None });
    }

    /// <summary>
    /// Gives an empty string when no product has the name, which the form-mistakes test relies on.
    /// </summary>
    static string Id(string name) => Site.Sql($"select prd_id from product where productname = '{name}'");

    [Fact]
    public void ProductIsSavedWithItsImageAndPdf()
    {
        var site = Site.Admin().Get("Admin/Product.aspx");
        string name = Site.Unique("Bitumen 60/70");
        Save(site, name, "2", new[] { "chkKG", "ChkBarrel" }, ("pump shot.png", NewsEventTests.Png), ("spec.pdf", Pdf));
        Assert.Equal("Product Saved Successfully", site.Alerts);
        string id = Id(name);
        // The packages were ticked as chkKG then ChkBarrel but are expected back as
        // ChkBarrel,chkKG. Stored file names are the product id followed by the upload name, with
        // its space turned into an underscore. psql prints a true boolean as t, so the replace
        // turns it into True to match.
        Assert.Equal("ChkBarrel,chkKG|250.5|Yes|True|" + id + "pump_shot.png|" + id + "spec.pdf",
            Site.Sql($"select \"Packages\", \"BasicPrice\", \"InStock\", \"NewArrival\", \"Prd_Image\", \"ProductPDF\" from product_list where \"Prd_Id\" = {id}").Replace("|t|", "|True|"));
        var dir = Path.Combine(Site.WebDir, "UploadImages", "ProductImages");
        Assert.Equal(NewsEventTests.Png, File.ReadAllBytes(Path.Combine(dir, id + "pump_shot.png")));
        // Besides the original, two resized copies are expected: 200 by 200 in Thumb and 160 by
        // 160 in MidThumb.
        Assert.Equal((200, 200), NewsEventTests.Size(Path.Combine(dir, "Thumb", id + "pump_shot.png")));
        Assert.Equal((160, 160), NewsEventTests.Size(Path.Combine(dir, "MidThumb", id + "pump_shot.png")));
        Assert.Equal(Pdf, File.ReadAllBytes(Path.Combine(Site.WebDir, "UploadPDF", "ProductFile", id + "spec.pdf")));
    }

    [Fact]
    public void ALocationInCategoryOneIsGeocoded()
    {
        var site = Site.Admin().Get("Admin/Product.aspx");
        // The location box is absent until category 1 is chosen by postback.
        Assert.DoesNotContain("txtLocation", site.Html);
        site.Submit(null, new() { [Site.P + "ddlCategory"] = "1" }, Site.P + "ddlCategory");
        Assert.Contains("txtLocation", site.Html);
        string name = Site.Unique("Plant");
        Save(site, name, "1", new[] { "ChkBulk" }, location: "Surat");
        Assert.Equal("Product Saved Successfully", site.Alerts);
        Assert.Equal("Surat|21.1702|72.8311", Site.Sql($"select location, latitude, longitude from product where prd_id = {Id(name)}"));
        // Reloading the page gives a fresh form, and the D suffix makes a second unique name. The
        // ampersand checks a location containing a character that needs escaping in the form post.
        Save(site.Get("Admin/Product.aspx"), name += "D", "1", new[] { "ChkBulk" }, location: "Daman & Diu");
        Assert.Equal("20.4283|72.8397", Site.Sql($"select latitude, longitude from product where prd_id = {Id(name)}"));
    }

    [Fact]
    public void FormMistakesAreRefusedAndSaveNothing()
    {
        var site = Site.Admin().Get("Admin/Product.aspx");
        string name = Site.Unique("Bad");
        // With no package ticked the save is refused. A .txt image and then a .doc PDF are refused
        // in turn, and Id finally shows that no row was written.
        Assert.Equal("Invalid..", Save(site, name, "3", new string[0]).Alerts);
        Assert.Equal("Upload Image in given format!!", Save(site, name, "3", new[] { "ChkUnit" }, ("a.txt", Pdf)).Alerts);
        Assert.Equal("Upload File in given format!!", Save(site, name, "3", new[] { "ChkUnit" }, pdf: ("a.doc", Pdf)).Alerts);
        Assert.Equal("", Id(name));
    }

    [Fact]
    public void HistoryFiltersEditsAndDeletes()
    {
        // A fresh sub-category under category 6 lets the filters be tested with one product inside
        // it and one in category 5 outside it.
        var site = Site.Admin().Get("Admin/Category.aspx");
        string sub = Site.Unique("Drums");
        site.Click("btnSave", ("ddlcategory", "6"), ("txtSubCategoryName", sub));
        string inSub = Site.Unique("Thinner"), other = Site.Unique("Spirit"), renamed = Site.Unique("Naphtha");
        Save(site.Get("Admin/Product.aspx"), inSub, "6", new[] { "Chk5ltr" }, subCategory: sub, newArrival: false);
        Save(site.Get("Admin/Product.aspx"), other, "5", new[] { "Chk5ltr" }, newArrival: false);

        site.Get("Admin/ProductHistory.aspx");
        Assert.Contains(inSub, site.Html);
        Assert.Contains(other, site.Html);
        // Choosing category 6 posts back first, so the sub-category list holds the new entry whose
        // option value the search then uses.
        site.Submit(null, new() { [Site.P + "ddlCategory"] = "6" }, Site.P + "ddlCategory");
        site.Click("btnSearch", ("ddlSubCategory", Regex.Match(site.Html, "value=\"(\\d+)\">" + sub + "<").Groups[1].Value));
        Assert.Contains(inSub, site.Html);
        Assert.DoesNotContain(other, site.Html);
        // Category 0 widens the search again so the category 5 product reappears.
        site.Submit(null, new() { [Site.P + "ddlCategory"] = "0" }, Site.P + "ddlCategory");
        Assert.Contains(other, site.Click("btnSearch").Html);
        // Refresh clears the filters, and the name search then narrows the list to one product. A
        // second refresh empties the box and lists everything again.
        site.Click("btnRefresh");
        site.Click("btnSearch", ("txtProduct", other));
        Assert.Contains(other, site.Html);
        Assert.DoesNotContain(inSub, site.Html);
        site.Click("btnRefresh");
        Assert.Equal("", site.Value("txtProduct"));
        Assert.Contains(inSub, site.Html);

        // RowButton finds the Edit button in the row that shows the product. Posting it leads to
        // the product page with the id in the query string.
        site.Submit(site.RowButton(inSub, "Edit"));
        Assert.Equal("/Admin/Product.aspx?Prd_Id=" + Id(inSub), site.Address.PathAndQuery);
        Assert.Equal((inSub, "About " + inSub, "250.5", "6", "checked"), (site.Value("txtProductName"), site.Value("txtDescription"),
            site.Value("txtBasicPrice"), site.Value("ddlCategory"), site.Value("Chk5ltr") == "on" ? "checked" : ""));
        // Only the name is changed; every other field is posted back as the edit page loaded it.
        site.Submit(Site.P + "btnSave", new() { [Site.P + "txtProductName"] = renamed },
            files: new() { [Site.P + "FU_IMG"] = None, [Site.P + "FU_PDF"] = None });
        // The update alert is followed by a redirect script, so the whole script is matched rather
        // than Alerts alone.
        Assert.Contains("alert('Product Updated Successfully');window.parent.location='ProductHistory.aspx?pgid=0';", site.Html);

        // Deleting with no box ticked only warns. Afterwards the boxes in the rows of the renamed
        // and the other product are ticked by their names.
        site.Get("Admin/ProductHistory.aspx").Click("btnDelete");
        Assert.Equal("Please Check Atleast One Product For Delete...", site.Alerts);
        site.Submit(Site.P + "btnDelete", new() { [site.RowBox(renamed)] = "on", [site.RowBox(other)] = "on" });
        Assert.Equal("Product Deleted Successfully", site.Alerts);
        Assert.DoesNotContain(renamed, site.Html);
        Assert.DoesNotContain(other, site.Html);
    }

    /// <summary>
    /// Reads the product names from grid rows that start with a numbered cell.
    /// </summary>
    static List<string> Arrivals(Site site) =>
        Regex.Matches(site.Html, "<td>\\d+</td><td>([^<]+)</td>").Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public void NewArrivalsAreListedInOrderAndMoved()
    {
        var site = Site.Admin();
        // Three new arrivals in category 4 make sure the list has at least three entries to move.
        foreach (var n in new[] { "A", "B", "C" }) Save(site.Get("Admin/Product.aspx"), Site.Unique("New" + n), "4", new[] { "ChkUnit" });
        site.Get("Admin/ProductHistory.aspx").Click("btnNewArrival");
        var order = Arrivals(site);
        // The grid must show the first ten new arrivals in ordering-number order.
        Assert.Equal(Site.Sql("select productname from product where newarrival order by orderingno limit 10").Split('\n'), order);
        // Down on the first row swaps it with the second; Up on the last row later swaps the last
        // two. All other rows stay in place.
        site.Submit(site.RowButton(order[0], "Down"));
        Assert.Equal(new[] { order[1], order[0] }.Concat(order.Skip(2)), Arrivals(site));
        order = Arrivals(site);
        site.Submit(site.RowButton(order[^1], "Up"));
        Assert.Equal(order.Take(order.Count - 2).Concat(new[] { order[^1], order[^2] }), Arrivals(site));
    }
}
