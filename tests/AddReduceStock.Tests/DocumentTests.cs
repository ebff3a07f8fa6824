/*
 * Checks the document header of the add and reduce stock page by driving it through Browser:
 * creating, saving, approving and cancelling documents. Each result is checked both on the
 * rendered page and in the document table through mysql. The constructor reloads the database
 * before every test, and Browser turns off test parallelism, so each test starts from the same
 * sample data and document numbering. Most tests chain SignedIn, WorkingDocument and AddRow, then
 * read Query, Text or Tag from the same Browser, because every post replaces that object's page.
 */
using Xunit;

// Issue 3: create, save, approve and cancel a document.
public class DocumentTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so this reload runs before every test.
    /// </summary>
    public DocumentTests() {
        Browser.ResetDatabase();
    }

    /// <summary>
    /// Returns the requested columns of one document joined by tabs, and "NULL" where a column
    /// holds SQL null.
    /// </summary>
    private static string Column(string column, string documentID) {
        return Browser.Sql("SELECT " + column + " FROM document WHERE DocumentID = " + documentID);
    }

    [Fact]
    public void CreateMakesANewNumberedDocument() {
        Browser page = Browser.SignedIn().Open(Browser.Ids).Post("btnCreateDocument");
        Assert.Equal("1", page.Query("Action"));
        string id = page.Query("DocumentID");
        // A new document has status 0 (shown as New), type 20, staff 2 as its creator, and today
        // as its date.
        Assert.Equal("0\t20\t2\t" + DateTime.Today.ToString("yyyy-MM-dd"), Column("DocumentStatus, DocumentTypeID, InsertStaffID, DocumentDate", id));
        Assert.Equal("New", page.Text("lbDocumentStatus"));
        // The number is shop 1, then today's year and month as yyMM, then a four-digit sequence.
        // On a freshly loaded database the first document of the month is 0001.
        Assert.Equal("1-" + DateTime.Today.ToString("yyMM") + "-0001", page.Text("lbDocumentNumber"));
        Assert.DoesNotContain("display:none", page.Tag("btnSave"));
        Assert.DoesNotContain("display:none", page.Tag("btnCancelDocment"));
        Assert.Contains("display:none", page.Tag("btnAppove"));
        // A link with Action=4 and DocumentID=0 also creates a document. It lands on Action=2 and
        // takes the next number, 0002.
        Browser link = Browser.SignedIn().Open("Action=4&DocumentID=0&DocumentShopID=1&DocumentStatus=0&RefDocumentShopID=1&" + Browser.Ids);
        Assert.Equal("2", link.Query("Action"));
        Assert.Equal("1-" + DateTime.Today.ToString("yyMM") + "-0002", link.Text("lbDocumentNumber"));
        // The day and month lists are posted as day 30 of month 2, which is no date, so the create
        // click reports it by name.
        Browser february = Browser.SignedIn().Open(Browser.Ids).Post("btnCreateDocument", ("RdoDocs_DdlDay", "30"), ("RdoDocs_DdlMonth", "2"));
        Assert.Equal("The document date: the month has no day 30", february.Text("msgResponse"));
    }

    [Fact]
    public void SaveStoresTheHeaderAndMakesItWorking() {
        Browser page = Browser.SignedIn().Open(Browser.Ids).Post("btnCreateDocument");
        string id = page.Query("DocumentID");
        // The due date is day 5 of month 1 of next year. Document day 1 moves the document date to
        // the first of the current month.
        page.Post("btnSave", ("txtNote", "it's = fine"), ("ddlToInv", "2"), ("RdoDocs_DdlDay", "1"), ("RdoDues_DdlDay", "5"), ("RdoDues_DdlMonth", "1"), ("RdoDues_DdlYear", (DateTime.Today.Year + 1).ToString()));
        Assert.Equal("2", page.Query("Action"));
        // The note posted as "it's = fine" is stored without the apostrophe and the equals sign,
        // leaving two spaces.
        Assert.Equal("1\tits  fine\t1\t2\t" + DateTime.Today.ToString("yyyy-MM-01") + "\t" + (DateTime.Today.Year + 1) + "-01-05\t2", Column("DocumentStatus, DocumentNote, InventoryID, ToInventoryID, DocumentDate, DueDate, UpdateStaffID", id));
        Assert.Equal("Working", page.Text("lbDocumentStatus"));
        Assert.Contains("Updated by: </span><span>Somchai  Jaidee", page.Html);
        Assert.DoesNotContain("display:none", page.Tag("trEdit"));
        // Due day -1 stores no due date, which Column reads as NULL.
        page.Post("btnSave", ("RdoDues_DdlDay", "-1"));
        Assert.Equal("NULL", Column("DueDate", id));
        // A save refused for an impossible date leaves the stored document date unchanged, as the
        // next assertion checks.
        page.Post("btnSave", ("RdoDocs_DdlDay", "31"), ("RdoDocs_DdlMonth", "2"));
        Assert.Equal("The document date: the month has no day 31", page.Text("msgResponse"));
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-01"), Column("DocumentDate", id));
    }

    [Fact]
    public void ApproveMovesTheStock() {
        // Adds two of M001 in unit 2 and one of M003 in unit 5. M001 starts at 100 kg and unit 2
        // is a 25 kg bag, so approving gives 100 + 2×25 = 150 kg. M003 goes from 24 to 36 bottles,
        // one case of 12 more.
        Browser add = Browser.SignedIn().WorkingDocument("1").AddRow("M001", "2", "2").AddRow("M003", "1", "5");
        add.Post("btnAppove");
        Assert.Equal("2", Column("DocumentStatus", add.Query("DocumentID")));
        Assert.Equal("Approved", add.Text("lbDocumentStatus"));
        Assert.Contains("Approve by: </span><span>Somchai  Jaidee", add.Html);
        Browser reduce = Browser.SignedIn().WorkingDocument("2");
        // Stock only uses the reduce document for its code lookup. That document is never
        // approved, so it moves nothing.
        Assert.Equal("150.00 kg", reduce.Stock("M001"));
        Assert.Equal("36.00 Bottle", reduce.Stock("M003"));
        reduce.AddRow("M001", "1", "2").Post("btnAppove");
        Assert.Equal("Approved", reduce.Text("lbDocumentStatus"));
        // Reducing by one 25 kg bag takes M001 from 150 to 125 kg.
        Assert.Equal("125.00 kg", Browser.SignedIn().WorkingDocument("2").Stock("M001"));
    }

    [Fact]
    public void ApproveWithoutRowsAlerts() {
        // With no rows, approving only raises an alert, and the status stays 1 (Working).
        Browser page = Browser.SignedIn().WorkingDocument("1").Post("btnAppove");
        Assert.Contains("alert('Please add materials before approving the document');", page.Html);
        Assert.Equal("1", Column("DocumentStatus", page.Query("DocumentID")));
    }

    [Fact]
    public void ReduceOverStockIsApprovedOnlyWhenAllowed() {
        // Over-stock is allowed only while the row is added, so AddRow accepts six of unit 3 of
        // M002. It is then forbidden again, so the first approval is refused.
        Browser.Sql("UPDATE property SET AllowTranferWhenNoMaterialInStock = 1");
        Browser page = Browser.SignedIn().WorkingDocument("2").AddRow("M002", "6", "3");
        Browser.Sql("UPDATE property SET AllowTranferWhenNoMaterialInStock = 0");
        string id = page.Query("DocumentID");
        page.Post("btnAppove");
        // A refused approval opens the stock list for this document and inventory and leaves it
        // Working.
        Assert.Contains("window.open('MaterialInSockForTransfer.aspx?Action=1&DocumentID=" + id + "&DocumentShopID=1&selInvID=1", page.Html);
        Assert.Equal("1", Column("DocumentStatus", id));
        Browser.Sql("UPDATE property SET AllowTranferWhenNoMaterialInStock = 1");
        page.Post("btnAppove");
        Assert.Equal("2", Column("DocumentStatus", id));
        // M002 starts at 50 kg, and six of unit 3 leave it at -10 kg, so each unit 3 is 10 kg.
        Assert.Equal("-10.00 kg", Browser.SignedIn().WorkingDocument("2").Stock("M002"));
    }

    [Fact]
    public void DocumentDatedAfterTodayIsNotApproved() {
        Browser page = Browser.SignedIn().WorkingDocument("1").AddRow("M002", "1");
        DateTime tomorrow = DateTime.Today.AddDays(1);
        // The date posted with the approve click is checked before approving, so a date of
        // tomorrow blocks it.
        page.Post("btnAppove", ("RdoDocs_DdlDay", tomorrow.Day.ToString()), ("RdoDocs_DdlMonth", tomorrow.Month.ToString()), ("RdoDocs_DdlYear", tomorrow.Year.ToString()));
        Assert.Contains("is after today", page.Text("msgResponse"));
        Assert.Equal("1", Column("DocumentStatus", page.Query("DocumentID")));
    }

    [Fact]
    public void CancelledDocumentMovesNoStock() {
        Browser page = Browser.SignedIn().WorkingDocument("1").AddRow("M002", "5");
        string id = page.Query("DocumentID");
        // The document is approved and then cancelled. The final check finds M002 still at its
        // starting 50 kg.
        page.Post("btnAppove").Post("btnCancelDocment");
        // Cancelling sets status 99 and records staff 2 as the canceller.
        Assert.Equal("99\t2", Column("DocumentStatus, CancelStaffID", id));
        Assert.Equal("Cancelled", page.Text("lbDocumentStatus"));
        Assert.Contains("Cancel by: </span><span>Somchai  Jaidee", page.Html);
        Assert.Contains("display:none", page.Tag("btnSave"));
        Assert.Contains("display:none", page.Tag("btnAppove"));
        Assert.Equal("50.00 kg", Browser.SignedIn().WorkingDocument("2").Stock("M002"));
    }

    [Fact]
    public void ButtonsFollowStatusAndRole() {
        Browser page = Browser.SignedIn().WorkingDocument("1").AddRow("M002", "1").Post("btnAppove");
        Assert.Contains("display:none", page.Tag("btnSave"));
        Assert.Contains("display:none", page.Tag("btnAppove"));
        Assert.DoesNotContain("disabled=\"disabled\"", page.Tag("btnCancelDocment"));
        // Staff 3 with role 3 can create and save, but approve and cancel are rendered disabled.
        Browser clerk = Browser.SignedIn("3").Open("LangID=2&StaffID=3&StaffRoleID=3&InvenID=1").Post("btnCreateDocument").Post("btnSave", ("txtNote", "clerk"));
        Assert.Equal("Working", clerk.Text("lbDocumentStatus"));
        Assert.Contains("disabled=\"disabled\"", clerk.Tag("btnAppove"));
        Assert.Contains("disabled=\"disabled\"", clerk.Tag("btnCancelDocment"));
        Assert.DoesNotContain("disabled=\"disabled\"", clerk.Tag("btnSave"));
    }
}
