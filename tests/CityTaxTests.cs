/*
 * Exercises the admin city page and the tax page. City rows carry state, tax percent and kilometre
 * values and go through save, search, edit and delete in one test. The tax test checks that the
 * first save inserts a row and that later saves update that same row, read back from the label on
 * the page and from the database.
 */
using System.Text.RegularExpressions;
using Xunit;

public class CityTaxTests
{
    /// <summary>
    /// The fields are the state dropdown, the city name, the tax percent and the kilometres.
    /// </summary>
    static Site Add(Site site, string state, string name, string percent, string km) =>
        site.Click("btnSave", ("ddlState", state), ("txtCity", name), ("txtTP", percent), ("txtkilometer", km));

    [Fact]
    public void CitiesAreAddedSearchedEditedAndDeleted()
    {
        var site = Site.Admin().Get("Admin/City.aspx");
        string surat = Site.Unique("Surat"), pune = Site.Unique("Pune"), renamed = Site.Unique("Vadodara");
        Assert.Equal("City Saved Successfully", Add(site, "1", surat, "4", "250").Alerts);
        Assert.Equal("City Saved Successfully", Add(site, "2", pune, "6", "600").Alerts);
        // Cells run city, state name, percent, kilometres; state 1 lists as Gujarat and state 2 as
        // Maharashtra.
        Assert.Matches(surat + "</td><td>Gujarat</td><td>4</td><td>250", site.Html);
        Assert.Matches(pune + "</td><td>Maharashtra</td><td>6</td><td>600", site.Html);

        site.Click("btnSearch", ("txtCity1", surat));
        Assert.Contains(surat, site.Html);
        Assert.DoesNotContain(pune, site.Html);
        // Clearing the text leaves the state dropdown as the only filter.
        site.Click("btnSearch", ("txtCity1", ""), ("ddlState1", "2"));
        Assert.Contains(pune, site.Html);
        Assert.DoesNotContain(surat, site.Html);
        site.Click("btnRefresh");
        Assert.Contains(surat, site.Html);

        site.Submit(site.RowButton(surat, "Edit"));
        Assert.Equal((surat, "4", "1", "250"), (site.Value("txtCity"), site.Value("txtTP"), site.Value("ddlState"), site.Value("txtkilometer")));
        // Only the name and percent change; the kilometres keep the loaded 250, as the row check
        // below shows.
        site.Click("btnSave", ("txtCity", renamed), ("txtTP", "5"));
        Assert.Equal("City Updated Successfully", site.Alerts);
        Assert.Matches(renamed + "</td><td>Gujarat</td><td>5</td><td>250", site.Html);
        // After the update the kilometre box is empty again.
        Assert.Equal("", site.Value("txtkilometer"));

        site.Click("btnDelete");
        // The city page refuses an empty delete with the same alert text as the category page.
        Assert.Equal("Please Check Atleast One Category For Delete...", site.Alerts);
        site.Submit(Site.P + "btnDelete", new() { [site.RowBox(renamed)] = "on", [site.RowBox(pune)] = "on" });
        Assert.Equal("City Deleted Successfully", site.Alerts);
        Assert.DoesNotContain(renamed, site.Html);
        Assert.DoesNotContain(pune, site.Html);
    }

    /// <summary>
    /// Reads the digits in the tax id label; when there are no digits or no match, Groups[1].Value
    /// is an empty string.
    /// </summary>
    static string TaxId(Site site) => Regex.Match(site.Html, "id=\"ctl00_ContentPlaceHolder1_lblTaxId\">(\\d*)<").Groups[1].Value;

    [Fact]
    public void TaxIsSavedOnceThenUpdatedInPlace()
    {
        var site = Site.Admin().Get("Admin/Tax.aspx");
        // With no tax stored yet, the button reads Save; after the first save it reads Update.
        Assert.Contains("value=\"Save\"", site.Html);
        site.Click("btnSave", ("txtCGST", "9"), ("txtSGST", "9"), ("txtIGST", "18"));
        Assert.Equal("Tax Saved Successfully", site.Alerts);
        Assert.Contains("value=\"Update\"", site.Html);
        string id = TaxId(site);
        // Site.Sql returns the columns joined by "|", and the query reads the whole table, so the
        // tax table must hold exactly one row.
        Assert.Equal(id + "|9|9|18", Site.Sql("select tax_id, cgst, sgst, igst from tax"));

        site.Click("btnSave", ("txtCGST", "6"), ("txtSGST", "6"), ("txtIGST", "12"));
        Assert.Equal("Tax Updated Successfully", site.Alerts);
        // The id is unchanged, so the second save updated the row instead of adding one.
        Assert.Equal(id, TaxId(site));
        Assert.Equal(id + "|6|6|12", Site.Sql("select tax_id, cgst, sgst, igst from tax"));
    }
}
