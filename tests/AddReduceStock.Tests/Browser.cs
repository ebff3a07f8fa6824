// Drives the running site as a browser would: the form's fields posted back, __EVENTTARGET for the buttons.
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Browser {
    /// <summary>
    /// Matches any run of double-quoted name="value" attributes, then optional space and a
    /// self-closing slash. It is placed inside tag patterns so a tag matches whatever attributes it
    /// has. A tag with an unquoted or single-quoted attribute does not match.
    /// </summary>
    private const string Attrs = "(?:\\s+[\\w-]+=\"[^\"]*\")*\\s*/?";
    /// <summary>
    /// The base for Open and for a Get made before any page is loaded. It comes from SITE_URL, or
    /// the local address when that is unset.
    /// </summary>
    public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
    /// <summary>
    /// The language, staff, role and inventory query that opens the page as staff 2.
    /// </summary>
    public const string Ids = "LangID=2&StaffID=2&StaffRoleID=2&InvenID=1";
    /// <summary>
    /// Each Browser has its own cookie container, so the session from SignedIn follows every later
    /// request of that instance. Separate Browser objects are separate sessions.
    /// </summary>
    private readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    /// <summary>
    /// The final address of the last response, after redirects. Relative paths, form actions and
    /// Query all resolve against it.
    /// </summary>
    public Uri Url;
    public string Html;

    // Loads the schema and sample data again: each test starts from a fresh database.
    public static void ResetDatabase() {
        // Climbs from the test output folder up to the first ancestor holding db/schema.sql, so
        // the tests run from any build folder below it.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "schema.sql"))) {
            dir = Path.GetDirectoryName(dir);
        }
        Sql(File.ReadAllText(Path.Combine(dir, "db", "schema.sql")));
    }

    public static string Sql(string sql) {
        // -N drops column headers and -B prints tab-separated rows, one per line. A query
        // therefore comes back as, for example, "0\t20\t2\t..." and tests compare it as a string.
        // No host or user is passed.
        ProcessStartInfo start = new ProcessStartInfo("mysql", "-N -B posdb") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process mysql = Process.Start(start);
        mysql.StandardInput.Write(sql);
        // Closing standard input ends the script, so mysql runs it and exits. Without this,
        // ReadToEnd would wait for ever.
        mysql.StandardInput.Close();
        // Output is read in full before WaitForExit, so a large result cannot fill the pipe and
        // hold the child. Trim drops the final newline. No rows gives "", and SQL null prints as
        // NULL.
        string output = mysql.StandardOutput.ReadToEnd().Trim();
        mysql.WaitForExit();
        return output;
    }

    public static Browser SignedIn(string staffID = "2") {
        // The page logout.aspx ends on must carry txtName and btnSignIn, since Post sends that
        // page's form.
        Browser browser = new Browser().Get("logout.aspx");
        return browser.Post("btnSignIn", ("txtName", staffID));
    }

    public Browser Get(string path) {
        return this.Send(new HttpRequestMessage(HttpMethod.Get, new Uri(this.Url ?? Root, path)));
    }

    public Browser Open(string query) {
        // Resolves against Root, not the current Url, so the same signed-in Browser can reopen the
        // page with any query.
        return this.Get(new Uri(Root, "Inventory/AddReduceStock.aspx?" + query).ToString());
    }

    // Posts the form as it stands, with the given fields changed, as a click on target.
    public Browser Post(string target, params (string Name, string Value)[] changes) {
        // Keeps every current field whose name is not changed, then adds the changes. A change may
        // add a field the form lacks, such as "chk".
        List<KeyValuePair<string, string>> fields = this.Fields().Where(f => !changes.Any(c => c.Name == f.Key)).ToList();
        fields.AddRange(changes.Select(c => new KeyValuePair<string, string>(c.Name, c.Value)));
        // Fields reads no buttons, so the server learns which control acted only from
        // __EVENTTARGET, as a WebForms postback does.
        fields.RemoveAll(f => f.Key == "__EVENTTARGET");
        fields.Add(new KeyValuePair<string, string>("__EVENTTARGET", target));
        // The first form's action, HTML-decoded because &amp; appears in attributes, and resolved
        // against the current Url. Post returns this same object, so chained posts all update one
        // page.
        string action = WebUtility.HtmlDecode(Regex.Match(this.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return this.Send(new HttpRequestMessage(HttpMethod.Post, new Uri(this.Url, action)) { Content = new FormUrlEncodedContent(fields) });
    }

    public List<KeyValuePair<string, string>> Fields() {
        List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        // Sends what a browser would: named, enabled hidden and text inputs, with "" when the
        // value is missing. Checkboxes and buttons are left out.
        foreach (Match input in Regex.Matches(this.Html, "<input" + Attrs + ">")) {
            string type = Attr(input.Value, "type"), name = Attr(input.Value, "name");
            if (name != null && (type == "hidden" || type == "text") && !input.Value.Contains("disabled=\"disabled\"")) {
                fields.Add(new KeyValuePair<string, string>(name, Attr(input.Value, "value") ?? ""));
            }
        }
        foreach (Match select in Regex.Matches(this.Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline)) {
            // Only the start tag, up to the first '>', is searched, so a disabled option does not
            // skip the list.
            if (select.Value.Substring(0, select.Value.IndexOf('>')).Contains("disabled=\"disabled\"")) {
                continue;
            }
            string value = this.Selected(select.Groups[1].Value);
            // Selected gives null only for a list with no options, and such a list is not sent.
            if (value != null) {
                fields.Add(new KeyValuePair<string, string>(select.Groups[1].Value, value));
            }
        }
        return fields;
    }

    // The options of a list as (value, text), and the selected value.
    public List<(string Value, string Text)> Options(string name) {
        string body = Regex.Match(this.Html, "<select[^>]*name=\"" + name + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        // The value is null for an option without a value attribute. An option whose text holds
        // markup does not match.
        return Regex.Matches(body, "<option" + Attrs + ">([^<]*)</option>").Select(o => (Attr(o.Value, "value"), WebUtility.HtmlDecode(o.Groups[1].Value))).ToList();
    }

    public string Selected(string name) {
        string body = Regex.Match(this.Html, "<select[^>]*name=\"" + name + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        // Needs selected="selected" as the option's first attribute. Otherwise it falls back to
        // the first option, as a browser does for a single select.
        Match option = Regex.Match(body, "<option selected=\"selected\"" + Attrs + ">");
        return option.Success ? Attr(option.Value, "value") : this.Options(name).Select(o => o.Value).FirstOrDefault();
    }

    // The HTML inside the element with this id.
    public string Text(string id) {
        // The id must follow the tag name after a space.
        Match start = Regex.Match(this.Html, "<(\\w+)" + Attrs + " id=\"" + id + "\"" + Attrs + ">");
        int depth = 1, from = start.Index + start.Length;
        // Counts same-named tags after the start tag: an opening tag adds 1 and a closing tag
        // subtracts 1. For <div id="a"><div>x</div></div> the count goes 2, 1, 0, and the result
        // is "<div>x</div>". If it never reaches 0, "" is returned.
        foreach (Match tag in new Regex("</?" + start.Groups[1].Value + "\\b").Matches(this.Html, from)) {
            depth += (tag.Value[1] == '/') ? -1 : 1;
            if (depth == 0) {
                return this.Html.Substring(from, tag.Index - from);
            }
        }
        return "";
    }

    // The whole start tag of the element with this id.
    public string Tag(string id) {
        return Regex.Match(this.Html, "<\\w+" + Attrs + " id=\"" + id + "\"" + Attrs + ">").Value;
    }

    public string Query(string name) {
        // Gives "" when the name is absent. The value is not URL-decoded.
        return Regex.Match(this.Url.Query, "[?&]" + name + "=([^&]*)").Groups[1].Value;
    }

    // A new document of the first type of the add (1) or reduce (2) list, saved so that it is working (status 1).
    public Browser WorkingDocument(string addReduce, string note = "test") {
        Browser page = Open(Ids);
        if (addReduce == "1") {
            // The result is ignored because Post updates this same object. Any value other than
            // "1" keeps the list as it opens.
            page.Post("ddlAddReduce", ("ddlAddReduce", "1"));
        }
        return page.Post("btnCreateDocument").Post("btnSave", ("txtNote", note));
    }

    // Looks a material up by code, then saves the row with this amount, in this unit if given.
    public Browser AddRow(string code, string amount, string unitID = null) {
        Browser page = this.Post("txtCode", ("txtCode", code));
        if (unitID != null) {
            // Unit option values start with the unit id and '|', so "2" selects the first value
            // starting "2|". First throws when no such unit exists.
            page.Post("ddlUnit", ("ddlUnit", page.Options("ddlUnit").First(o => o.Value.StartsWith(unitID + "|")).Value));
        }
        return page.Post("btnSaveMaterial", ("txtAmount", amount));
    }

    // The stock on hand of a material shown by a lookup on a working document, in its default unit.
    public string Stock(string code) {
        // Strips the label's tags, leaving text such as "150.00 kg". The lookup stays on the page.
        return Regex.Replace(this.Post("txtCode", ("txtCode", code)).Text("lbMaterialStock"), "<[^>]*>", "");
    }

    private static string Attr(string tag, string name) {
        // The leading space keeps a name from matching the tail of another attribute, such as
        // "value" in "data-value".
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    private Browser Send(HttpRequestMessage request) {
        // HttpClient follows redirects, so RequestUri is the final address.
        HttpResponseMessage response = this.http.Send(request);
        this.Url = response.RequestMessage.RequestUri;
        // The body is read before the status check, so the exception message carries the error
        // page.
        this.Html = response.Content.ReadAsStringAsync().Result;
        if (response.StatusCode != HttpStatusCode.OK) {
            throw new HttpRequestException(response.StatusCode + " " + this.Url + "\n" + this.Html);
        }
        return this;
    }
}
