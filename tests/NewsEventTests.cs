/*
 * Exercises the admin news page: saving items with and without an image, the stored image and its
 * two thumbnails, searching, editing, deleting ticked items and refusing an upload that is not an
 * image. Save posts the form fields and one file entry, and Size reads the thumbnail dimensions
 * from the files written under the web folder.
 */
using Xunit;

public class NewsEventTests
{
    /// <summary>
    /// These bytes are the upload in the save test, which compares the stored original with them
    /// byte for byte.
    /// </summary>
    public static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    /// <summary>Width and height from a PNG file's header.</summary>
    public static (int, int) Size(string path)
    {
        // PNG stores width in bytes 16 to 19 and height in bytes 20 to 23, big-endian; a file
        // shorter than 24 bytes makes the indexing throw.
        var b = File.ReadAllBytes(path);
        return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
    }

    /// <summary>
    /// A null image sends an empty file name with no bytes, the same as choosing no file.
    /// </summary>
    static Site Save(Site site, string title, string date, (string, byte[])? image) =>
        site.Submit(Site.P + "btnSave", new() { [Site.P + "txtTitle"] = title, [Site.P + "txtDt"] = date, [Site.P + "txtDisc"] = "About " + title },
            files: new() { [Site.P + "imgUpload"] = image ?? ("", Array.Empty<byte>()) });

    [Fact]
    public void ItemsWithAndWithoutImagesAreSavedSearchedAndEdited()
    {
        var site = Site.Admin().Get("Admin/NewsEvent.aspx");
        string fair = Site.Unique("Fair"), plain = Site.Unique("Notice"), renamed = Site.Unique("Expo");
        Assert.Contains("News Saved Successfully", Save(site, fair, "25/12/2026", ("fair.png", Png)).Alerts);
        string id = Site.Sql($"select ne_id from news_event where title = '{fair}'");
        var dir = Path.Combine(Site.WebDir, "UploadImages", "NewsEventImages");
        // The original is stored as id.png; copies of 200 by 200 go in Thumb and of 160 by 160 in
        // MidThumb.
        Assert.Equal(Png, File.ReadAllBytes(Path.Combine(dir, id + ".png")));
        Assert.Equal((200, 200), Size(Path.Combine(dir, "Thumb", id + ".png")));
        Assert.Equal((160, 160), Size(Path.Combine(dir, "MidThumb", id + ".png")));

        Assert.Contains("News Saved Successfully", Save(site, plain, "01/02/2027", null).Alerts);
        site.Click("btnSearch", ("txtTitle", plain));
        // Without an image, the image cell renders as &nbsp;.
        Assert.Contains(plain + "</td><td>01/02/2027</td><td>&nbsp;</td>", site.Html);

        site.Click("btnSearch", ("txtTitle", fair));
        Assert.Contains(fair + "</td><td>25/12/2026</td><td>" + id + ".png", site.Html);
        Assert.DoesNotContain(plain, site.Html);

        site.Submit(site.RowButton(fair, "Edit"));
        Assert.Equal((fair, "25/12/2026", "About " + fair), (site.Value("txtTitle"), site.Value("txtDt"), site.Value("txtDisc")));
        Assert.Contains("href=\"../UploadImages/NewsEventImages/MidThumb/" + id + ".png\"", site.Html);
        // Editing without a new file keeps the stored image name, and the dd/MM/yyyy date is
        // stored as 2026-12-25.
        Save(site, renamed, "25/12/2026", null);
        Assert.Equal($"{renamed}|2026-12-25|{id}.png", Site.Sql($"select title, ne_date, imagename from news_event where ne_id = {id}"));
    }

    [Fact]
    public void TickedItemsAreDeleted()
    {
        var site = Site.Admin().Get("Admin/NewsEvent.aspx");
        string old = Site.Unique("Old");
        Save(site, old, "02/01/2026", null);
        site.Click("btnSearch", ("txtTitle", old));
        site.Submit(Site.P + "btnDelete", new() { [site.RowBox(old)] = "on" });
        Assert.Equal("News Deleted Successfully", site.Alerts);
        Assert.DoesNotContain(old + "</td>", site.Html);
    }

    [Fact]
    public void AnUploadThatIsNoImageIsRefused()
    {
        var site = Site.Admin().Get("Admin/NewsEvent.aspx");
        string title = Site.Unique("Text");
        // The refused upload must leave no row with that title.
        Assert.Equal("Upload Image in given format!!", Save(site, title, "02/01/2026", ("notes.txt", "hello"u8.ToArray())).Alerts);
        Assert.Equal("0", Site.Sql($"select count(*) from news_event where title = '{title}'"));
    }
}
