/*
 * Checks the catalogue calls of the JSON service against data that the tests first enter through
 * the admin pages. Stock creates a subcategory in category 7 with three products in a known order,
 * and the paging and distance tests read that order back. Call posts a form built from name and
 * value pairs through a new Site, and Names picks one column from every returned row.
 * SubCategoryId reads the new subcategory's id straight from the database by name.
 */
using Xunit;

public class CatalogueServiceTests
{
    /// <summary>
    /// ToString on a JsonElement string gives the bare text, so names compare directly with the
    /// strings saved.
    /// </summary>
    static string[] Names(System.Text.Json.JsonElement[] rows, string column = "ProductName") =>
        rows.Select(r => r.GetProperty(column).ToString()).ToArray();

    /// <summary>
    /// A fresh Site is made per call; a repeated form key makes ToDictionary throw.
    /// </summary>
    static System.Text.Json.JsonElement[] Call(string method, params (string, string)[] form) =>
        AccountServiceTests.Result(new Site().Json(method, form.ToDictionary(f => f.Item1, f => f.Item2)));

    /// <summary>
    /// Returns whatever Site.Sql gives for that name, which relies on the subcategory name being
    /// unique.
    /// </summary>
    static string SubCategoryId(string name) => Site.Sql($"select sc_id from subcategory where subcategoryname = '{name}'");

    /// <summary>A new subcategory of Road Materials (category 7) with products at three places, saved through the admin screens.</summary>
    static (string sc, string[] names) Stock(Site site)
    {
        // Products are saved in the order Ahmedabad, Surat, Mumbai, and the returned names keep
        // that order, which the paging checks depend on.
        string sub = Site.Unique("Kerbs");
        site.Get("Admin/Category.aspx").Click("btnSave", ("ddlcategory", "7"), ("txtSubCategoryName", sub));
        var names = new[] { "Ahmedabad", "Surat", "Mumbai" }.Select(place =>
        {
            string name = Site.Unique("Kerb " + place);
            ProductTests.Save(site.Get("Admin/Product.aspx"), name, "7", new[] { "ChkUnit" }, location: place, subCategory: sub, newArrival: false);
            return name;
        }).ToArray();
        return (SubCategoryId(sub), names);
    }

    [Fact]
    public void ProductsArePagedFilteredAndSortedByDistance()
    {
        var (sc, names) = Stock(Site.Admin());
        // The lambda fixes category 7, the new subcategory and page size 2. With three products,
        // page 1 holds names[0] and names[1], and page 2 holds only names[2].
        var page = (string method, string index, string lat, string lng) => Names(Call(method, ("CID", "7"), ("SCID", sc),
            ("pageIndex", index), ("pageSize", "2"), ("Latitude", lat), ("Longitude", lng)));
        Assert.Equal(names[..2], page("ViewAllProduct", "1", "", ""));
        Assert.Equal(names[2..], page("ViewAllProduct", "2", "", ""));
        // Given coordinates, the order changes: page 1 holds the Mumbai product and then the Surat
        // one, so the Ahmedabad product moves to page 2.
        Assert.Equal(new[] { names[2], names[1] }, page("ViewAllProduct", "1", "19.08", "72.88"));
        // ViewCategoryWiseProduct takes no coordinates and pages in save order, by the same page
        // size 2.
        Assert.Equal(names[..2], Names(Call("ViewCategoryWiseProduct", ("CID", "7"), ("SCID", sc), ("pageIndex", "1"), ("pageSize", "2"))));
        Assert.Equal(names[2..], Names(Call("ViewCategoryWiseProduct", ("CID", "7"), ("SCID", sc), ("pageIndex", "2"), ("pageSize", "2"))));

        // An empty SCID and a page size of 1000 list the whole category; every returned product
        // must include the three new ones and have c_id 7.
        var all = Names(Call("ViewAllProduct", ("CID", "7"), ("SCID", ""), ("pageIndex", "1"), ("pageSize", "1000"), ("Latitude", ""), ("Longitude", "")));
        Assert.Subset(all.ToHashSet(), names.ToHashSet());
        Assert.DoesNotContain(all, n => Site.Sql($"select c_id from product where productname = '{n}'") != "7");
    }

    [Fact]
    public void SubcategoriesAndEmptyCategories()
    {
        var site = Site.Admin().Get("Admin/Category.aspx");
        string sub = Site.Unique("Empty");
        site.Click("btnSave", ("ddlcategory", "7"), ("txtSubCategoryName", sub));
        Assert.Contains(sub, Names(Call("ViewSubCategory", ("CID", "7")), "SubCategoryName"));
        string sc = SubCategoryId(sub);
        // A subcategory with no products yields an empty Result array, not a status row.
        Assert.Empty(Call("ViewCategoryWiseProduct", ("CID", "7"), ("SCID", sc), ("pageIndex", "1"), ("pageSize", "10")));
    }

    [Fact]
    public void NewArrivalsComeInTheirOrder()
    {
        var site = Site.Admin();
        var added = new[] { "X", "Y" }.Select(n => Site.Unique("Arrival" + n)).ToArray();
        foreach (var n in added) ProductTests.Save(site.Get("Admin/Product.aspx"), n, "4", new[] { "ChkUnit" });
        var rows = Call("NewArrivalProduct");
        var order = rows.Select(r => r.GetProperty("OrderingNo").GetInt32()).ToArray();
        // OrderingNo values must be ascending; equal values still pass, since OrderBy keeps ties
        // in place.
        Assert.Equal(order.OrderBy(o => o), order);
        // Where keeps row order, so product X must come before product Y among the returned rows.
        Assert.Equal(added, Names(rows).Where(added.Contains));
    }

    [Fact]
    public void NewsStatesAndCities()
    {
        var site = Site.Admin().Get("Admin/NewsEvent.aspx");
        string news = Site.Unique("Launch"), city = Site.Unique("Udaipur");
        // The image entry has an empty file name and no bytes, so the news item is saved without a
        // picture.
        site.Submit(Site.P + "btnSave", new() { [Site.P + "txtTitle"] = news, [Site.P + "txtDt"] = "10/10/2026", [Site.P + "txtDisc"] = "New plant" },
            files: new() { [Site.P + "imgUpload"] = ("", Array.Empty<byte>()) });
        Assert.Contains(news, Names(Call("NewsAndEvent"), "Title"));

        // The full state list must match exactly and in this order, so any other stored state
        // breaks the check.
        Assert.Equal(new[] { "Gujarat", "Karnataka", "Maharashtra", "Rajasthan", "Tamil Nadu" }, Names(Call("State"), "StateName"));
        site.Get("Admin/City.aspx").Click("btnSave", ("ddlState", "3"), ("txtCity", city), ("txtTP", "3"), ("txtkilometer", "700"));
        Assert.Contains(city, Names(Call("City", ("State_Id", "3")), "CityName"));
        // The city saved under state 3 must not appear under state 1.
        Assert.DoesNotContain(city, Names(Call("City", ("State_Id", "1")), "CityName"));
    }
}
