/*
 * Checks the buttons that open other back-office pages. Each click's response must carry a
 * window.open script for the right page, with the document's ids, the common query fields in Url
 * and the window options in Features. It also checks when the template and multi-edit buttons are
 * shown, and that the home button reloads the page with its menu query.
 */
using Xunit;

// Issue 5: the buttons that open other pages of the back office, and the way home.
public class WindowTests {
    public WindowTests() {
        Browser.ResetDatabase();
    }

    /// <summary>
    /// The end of every window.open call: the _blank target, then the bars and the 980 by 600 size.
    /// </summary>
    private const string Features = "','_blank','location=1,status=1,scrollbars=1,width=980,height=600')";
    /// <summary>
    /// Query fields appended after each opened page's own fields. They carry the staff ids,
    /// ddlAddReduce=2 and DocumentTypeID=20.
    /// </summary>
    private const string Url = "&LangID=2&StaffID=2&StaffRoleID=2&InvenID=1&headHQOrBranch=0&ddlAddReduce=2&DocumentTypeID=20";

    [Fact]
    public void PrintOpensTheReport() {
        Browser page = Browser.SignedIn().WorkingDocument("2");
        string id = page.Query("DocumentID");
        // Printing a saved reduce document opens its report, with the document id, shop 1 and
        // inventory 1.
        page.Post("btnPrint");
        Assert.Contains("window.open('Report/CRReportTransferDocument.aspx?viewRPT=1&DocumentID=" + id + "&DocumentShopID=1&selInvID=1" + Url + Features, page.Html);
    }

    [Fact]
    public void SearchesOpenTheirPages() {
        // Before any document exists, the document search opens with DocumentID and DocumentShopID
        // of 0.
        Browser page = Browser.SignedIn().Open(Browser.Ids).Post("btnSeachDocument");
        Assert.Contains("window.open('SearchDocument.aspx?RequestFormID=AddReduceStock&DocumentID=0&DocumentShopID=0&DocumentTypeID=20&IsFromAddReduceDoc=1" + Url + Features, page.Html);
        // WorkingDocument reopens this same Browser, so page now shows the new document.
        page.WorkingDocument("2");
        string id = page.Query("DocumentID");
        page.Post("btnSearchMaterial");
        Assert.Contains("window.open('SearchMaterials.aspx?Action=2&RequestFormID=AddReduceStock&DocumentID=" + id + "&DocumentShopID=1" + Url + Features, page.Html);
    }

    [Fact]
    public void TemplateButtonOnlyWithATemplate() {
        Browser page = Browser.SignedIn().Open(Browser.Ids);
        Assert.Contains("display:none", page.Tag("btnCreateDocumentfromTemplate"));
        // A single template row of type 21 is enough to show the button the next time the page is
        // opened.
        Browser.Sql("INSERT INTO documenttemplate (DocumentTypeID) VALUES (21)");
        page.Open(Browser.Ids);
        Assert.DoesNotContain("display:none", page.Tag("btnCreateDocumentfromTemplate"));
        page.Post("btnCreateDocumentfromTemplate");
        Assert.Contains("window.open('SearchDocumentTemplate.aspx?Action=5&RequestFormID=AddReduceStock&DocumentID=0&DocumentShopID=0&selInvID=1&DocumentTypeID=20&IsFromAddReduceDoc=1&DisplayCurrentStock=1" + Url + Features, page.Html);
    }

    [Fact]
    public void EditMultipleOnlyWhereAllowed() {
        Browser page = Browser.SignedIn().WorkingDocument("2");
        Assert.Contains("display:none", page.Tag("cmdEditMultipleDocDetail"));
        Browser.Sql("UPDATE property SET CanEditMultipleDocDetail = 1");
        // The page is opened again with its own query, so the changed setting shows.
        page.Open(page.Url.Query.TrimStart('?'));
        Assert.DoesNotContain("display:none", page.Tag("cmdEditMultipleDocDetail"));
        string id = page.Query("DocumentID");
        page.Post("cmdEditMultipleDocDetail");
        Assert.Contains("window.open('DocumentTemplate_EditMultiMaterials.aspx?Action=6&requestFormID=AddReduceStock&DocumentID=" + id + "&DocumentShopID=1&DisplayCurrentStock=1" + Url + Features, page.Html);
    }

    [Fact]
    public void HomeOpensThePageAfresh() {
        // The home button lands on the menu query followed by Ids, and the page still shows the
        // signed-in back office with the document status.
        Browser page = Browser.SignedIn().WorkingDocument("2").Post("btnHomePage");
        Assert.Equal("?ID=15056&Order=20&GroupID=25&" + Browser.Ids, page.Url.Query);
        Assert.Equal("Working", page.Text("lbDocumentStatus"));
        Assert.Contains("Sign out", page.Html);
        Assert.Contains("POS Back Office", page.Html);
    }
}
