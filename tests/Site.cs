/*
 * Acts as a minimal browser for an ASP.NET Web Forms site running outside the tests, with helpers
 * that read its database through psql and its mails from a mail directory. Each Site keeps one
 * cookie jar, so a login carries over to its later requests. Every Get or Submit replaces Html and
 * Address with the response, and Fields rebuilds the form from that Html, so a post must follow
 * loading the page that holds the form. Tests share one site, database and mail directory, hence
 * parallel test runs are switched off.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser on the started site: one cookie jar, the last page, and its form.</summary>
public class Site
{
    /// <summary>
    /// The prefix the content placeholder gives control names; Click and Value add it so tests can
    /// use the short ids.
    /// </summary>
    public const string P = "ctl00$ContentPlaceHolder1$";
    public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
    public static readonly string MailDir = Environment.GetEnvironmentVariable("MAIL_DIR");
    public static readonly string WebDir = Environment.GetEnvironmentVariable("WEB_DIR");
    readonly HttpClient http;
    /// <summary>
    /// Html and Address always describe the last response, which Submit posts back to.
    /// </summary>
    public string Html = "";
    public Uri Address;

    public Site()
    {
        // The cookie container keeps the session and login cookies across every request made by
        // this Site.
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
    }

    public static Site Admin()
    {
        var site = Login("admin@123");
        // A successful login ends on the product history page, so this fails fast when the admin
        // password was left changed.
        Assert.EndsWith("ProductHistory.aspx", site.Address.AbsolutePath);
        return site;
    }

    public static Site Login(string password) =>
        new Site().Get("Admin/Login.aspx").Submit("btnSubmit", new() { ["txtUserName"] = "admin", ["txtPassword"] = password });

    public Site Get(string path) => Send(http.GetAsync(path).Result);

    Site Send(HttpResponseMessage response)
    {
        Html = response.Content.ReadAsStringAsync().Result;
        // The request URI after redirects is kept, so Address is the page actually shown and
        // relative form actions resolve against it.
        Address = response.RequestMessage.RequestUri;
        // The body is read before the status check so that a failing page appears in the assertion
        // message.
        Assert.True(response.IsSuccessStatusCode, Html);
        return this;
    }

    static string Attr(string tag, string name)
    {
        // Only double-quoted attributes preceded by whitespace match; a missing attribute gives
        // null, which callers use to pick defaults.
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// <summary>What a browser would post from the page's form as it stands.</summary>
    public Dictionary<string, string> Fields()
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
        {
            string type = Attr(m.Value, "type"), name = Attr(m.Value, "name");
            // Submit, file and image inputs are skipped because only the clicked button or chosen
            // file is posted, and Submit adds those.
            if (name == null || type == "submit" || type == "file" || type == "image") continue;
            // The test is whether the word checked appears anywhere in the tag. A checked box with
            // no value posts on.
            if (type == "checkbox" && !m.Value.Contains("checked")) continue;
            fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>");
            // With no option marked selected the first one counts; a select with no options is
            // left out.
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields[m.Groups[1].Value] = Attr(chosen.Value, "value");
        }
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return fields;
    }

    /// <summary>Posts the form back as a click on the named button, or with __EVENTTARGET set.</summary>
    public Site Submit(string button, Dictionary<string, string> changes = null, string eventTarget = null,
        Dictionary<string, (string name, byte[] data)> files = null)
    {
        var fields = Fields();
        // A null change removes the field, which is how an unticked box is posted.
        foreach (var c in changes ?? new()) if (c.Value == null) fields.Remove(c.Key); else fields[c.Key] = c.Value;
        // The clicked button posts its own value, or an empty one when no such input is on the
        // page; the server tells which button was pressed by that name.
        if (button != null) fields[button] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>").Value, "value") ?? "";
        // Setting __EVENTTARGET with an empty argument imitates a control's auto-postback; callers
        // then pass null as the button.
        if (eventTarget != null) { fields["__EVENTTARGET"] = eventTarget; fields["__EVENTARGUMENT"] = ""; }
        // The action is resolved against Address, so a relative action on Admin/Product.aspx posts
        // back under Admin.
        var action = Attr(Regex.Match(Html, "<form[^>]*>").Value, "action");
        HttpContent content;
        if (files == null) content = new FormUrlEncodedContent(fields);
        else
        {
            var multi = new MultipartFormDataContent();
            // In multipart mode every ordinary field becomes a string part named after it.
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.Value.data);
                // Name and file name are wrapped in quotes by hand, giving headers such as
                // filename="pump shot.png".
                part.Headers.ContentDisposition = new("form-data") { Name = $"\"{f.Key}\"", FileName = $"\"{f.Value.name}\"" };
                part.Headers.ContentType = new("application/octet-stream");
                multi.Add(part);
            }
            content = multi;
        }
        return Send(http.PostAsync(new Uri(Address, action), content).Result);
    }

    /// <summary>
    /// Collects the text of every alert('...') call on the page, with backslash escapes undone,
    /// joined by |. Two alerts A and B give A|B, and none gives an empty string.
    /// </summary>
    public string Alerts => string.Join("|", Regex.Matches(Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\)").Select(m => Regex.Unescape(m.Groups[1].Value)));

    /// <summary>The name of the button with this text in the grid row that shows the given text.</summary>
    public string RowButton(string rowText, string buttonText) =>
        Attr(Regex.Match(Row(rowText), "<input[^>]*value=\"" + buttonText + "\"[^>]*>").Value, "name");

    /// <summary>The name of the delete box in the grid row that shows the given text.</summary>
    public string RowBox(string rowText) => Attr(Regex.Match(Row(rowText), "<input[^>]*type=\"checkbox\"[^>]*>").Value, "name");

    /// <summary>
    /// Takes the first table row, across line breaks, whose markup contains the text; First throws
    /// when no row matches, which fails the test.
    /// </summary>
    string Row(string text) => Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(text)).Value;

    /// <summary>
    /// The value a browser would post for a content control, or null when it is not posted, such as
    /// an unticked box.
    /// </summary>
    public string Value(string name) => Fields().GetValueOrDefault(P + name);

    /// <summary>Posts the admin form back with the content controls' fields changed, as a click on a button.</summary>
    public Site Click(string button, params (string name, string value)[] changes) =>
        Submit(button.Contains('$') ? button : P + button, changes.ToDictionary(c => P + c.name, c => c.value));

    /// <summary>What the database holds: one line a row, cells split by '|'.</summary>
    public static string Sql(string query)
    {
        // -A and -t print unaligned rows without headers, so cells are split by | and rows by
        // newlines; Trim then drops the trailing newline.
        var psi = new System.Diagnostics.ProcessStartInfo("psql", new[] { "-h", "127.0.0.1", "-U", "program", "-d", "program", "-Atc", query })
            { RedirectStandardOutput = true };
        psi.Environment["PGPASSWORD"] = "program";
        using var p = System.Diagnostics.Process.Start(psi);
        // Output is read to the end before waiting, so a large result cannot fill the pipe and
        // stall the process.
        var output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }

    /// <summary>
    /// Appends a dash and six hex characters of a new GUID, e.g. Plant-3f9a1c, so names from
    /// different runs don't collide in the shared database.
    /// </summary>
    public static string Unique(string name) => name + "-" + Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Posts form fields to a method of the site's web service with this Site's cookies and returns
    /// the raw response text.
    /// </summary>
    public string Json(string method, Dictionary<string, string> form) =>
        http.PostAsync("ZallaTec.asmx/" + method, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;

    /// <summary>Every stored mail sent to the address, as raw text with its quoted-printable folds undone.</summary>
    public static List<string> MailsTo(string address)
    {
        var dir = Path.Combine(MailDir, "new");
        // Mails are read from the new folder; when it does not exist yet there is no mail.
        if (!Directory.Exists(dir)) return new();
        return Directory.GetFiles(dir).Select(File.ReadAllText)
            .Where(m => Regex.IsMatch(m, "^(To|Cc|X-RcptTo):.*" + Regex.Escape(address), RegexOptions.Multiline | RegexOptions.IgnoreCase))
            .Select(Decode).ToList();
    }

    static string Decode(string mail)
    {
        // Soft line breaks are joined first, so encoded sequences split across lines become whole.
        var text = mail.Replace("=\r\n", "").Replace("=\n", "");
        foreach (Match m in Regex.Matches(text, "Content-Transfer-Encoding: base64\\r?\\n\\r?\\n([A-Za-z0-9+/=\\r\\n]+)"))
            text += System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value.Replace("\r", "").Replace("\n", "")));
        // Every = followed by two uppercase hex digits becomes that character, e.g. =3D gives =;
        // this runs over the whole text, appended parts included.
        return Regex.Replace(text, "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }
}

