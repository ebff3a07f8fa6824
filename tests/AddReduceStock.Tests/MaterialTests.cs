/*
 * Checks the material rows of a working document: the code lookup with its unit list and stock,
 * adding rows and the amount checks, editing a row through its link, and deleting checked rows.
 * Each test starts from a reloaded database, drives the page through Browser, and compares what
 * the docdetail table holds through Rows.
 */
using Xunit;

// Issue 4: the material rows of a working document.
public class MaterialTests {
    public MaterialTests() {
        Browser.ResetDatabase();
    }

    private static string Rows(string documentID) {
        // Gives "MaterialID:Amount:UnitID" per row, in DocDetailID order, joined by commas. The
        // cast to DOUBLE drops trailing zeros, so 2.00 reads 2. A document with no rows gives
        // "NULL". For example, "1:2:1,3:1:5" is two of material 1 in unit 1 and one of material 3
        // in unit 5.
        return Browser.Sql("SELECT GROUP_CONCAT(CONCAT(MaterialID, ':', CAST(Amount AS DOUBLE), ':', UnitID) ORDER BY DocDetailID) FROM docdetail WHERE DocumentID = " + documentID);
    }

    [Fact]
    public void LookUpByCode() {
        Browser page = Browser.SignedIn().WorkingDocument("2").Post("txtCode", ("txtCode", "M001"));
        Assert.Equal("Flour", page.Text("lbMaterialName"));
        Assert.Equal(new[] { "kg", "Bag 25 kg" }, page.Options("ddlUnit").Select(o => o.Text));
        // Unit list values begin with the unit id and a '|'.
        Assert.StartsWith("1|", page.Selected("ddlUnit"));
        Assert.Contains("100.00 kg", page.Text("lbMaterialStock"));
        Assert.DoesNotContain("disabled=\"disabled\"", page.Tag("btnSaveMaterial"));
        // After a row of M001 in unit 2 is saved, a new lookup of M001 preselects unit 2 instead
        // of unit 1.
        page.AddRow("M001", "1", "2").Post("txtCode", ("txtCode", "M001"));
        Assert.StartsWith("2|", page.Selected("ddlUnit"));
        // An unknown code shows "No Data" in red, disables saving the row and resets the amount to
        // 0.00.
        page.Post("txtCode", ("txtCode", "X999"));
        Assert.Equal("No Data", page.Text("lbMaterialName"));
        Assert.Contains("color:Red", page.Tag("lbMaterialName"));
        Assert.Contains("disabled=\"disabled\"", page.Tag("btnSaveMaterial"));
        Assert.Contains("value=\"0.00\"", page.Tag("txtAmount"));
    }

    [Fact]
    public void StockFollowsTheUnit() {
        Browser page = Browser.SignedIn().WorkingDocument("2").Post("txtCode", ("txtCode", "M001"));
        // The second unit is the 25 kg bag, so the 100 kg on hand shows as 100 / 25 = 4.00 bags.
        page.Post("ddlUnit", ("ddlUnit", page.Options("ddlUnit")[1].Value));
        Assert.Contains("4.00 Bag 25 kg", page.Text("lbMaterialStock"));
    }

    [Fact]
    public void AddRows() {
        // M001 is given no unit and keeps the preselected unit 1. M003 takes unit 5.
        Browser page = Browser.SignedIn().WorkingDocument("2").AddRow("M001", "2").AddRow("M003", "1", "5");
        string id = page.Query("DocumentID");
        Assert.Equal("1:2:1,3:1:5", Rows(id));
        page.Post("btnSaveMaterial", ("txtAmount", "1"));
        Assert.Equal("Conversion from string \"\" to type 'Double' is not valid.", page.Text("msgResponse"));
        // The tr1 row holds M003: its edit link, its name, the stock in the row's unit in blue,
        // then the amount and the unit.
        Assert.Contains("Action=3&ModeEdit=1&DocDetailID=", page.Text("tr1"));
        Assert.Matches("M003</a></td> <td[^>]*>Cooking Oil</td><td><span style=\"color:blue;\">2.00 Case 12 bottles</span></td><td[^>]*>1.00</td><td[^>]*>Case 12 bottles</td>", page.Text("tr1"));
        // An amount of 0 is refused with a message and adds no row.
        page.AddRow("M002", "0");
        Assert.Contains("The amount must be more than 0", page.Text("msgResponse"));
        // 51 is more than the 50 kg of M002 on hand, so an alert is raised and the rows stay as
        // they were.
        page.AddRow("M002", "51");
        Assert.Contains("alert('! สต๊อกสินค้าไม่เพียงพอต่อการปรับสต๊อก", page.Html);
        Assert.Equal("1:2:1,3:1:5", Rows(id));
        Browser.Sql("UPDATE property SET AllowTranferWhenNoMaterialInStock = 1");
        // Once over-stock is allowed, the same row is stored.
        page.AddRow("M002", "51");
        Assert.Equal("1:2:1,3:1:5,2:51:1", Rows(id));
    }

    [Fact]
    public void EditARow() {
        Browser page = Browser.SignedIn().WorkingDocument("1").AddRow("M001", "2").AddRow("M002", "3");
        string id = page.Query("DocumentID");
        // The largest DocDetailID is the M002 row, the last one inserted after the reload.
        string detailID = Browser.Sql("SELECT MAX(DocDetailID) FROM docdetail");
        // Opening a row's edit link (Action=3, ModeEdit=1) fills the code, the amount and the unit
        // from that row.
        page.Open("Action=3&ModeEdit=1&DocDetailID=" + detailID + "&DocumentID=" + id + "&DocumentShopID=1&" + Browser.Ids);
        Assert.Contains("value=\"M002\"", page.Tag("txtCode"));
        Assert.Contains("value=\"3.00\"", page.Tag("txtAmount"));
        Assert.StartsWith("1|", page.Selected("ddlUnit"));
        // Cancelling the edit returns to Action=2 and changes no row.
        page.Post("btnCancelMaterial");
        Assert.Equal("2", page.Query("Action"));
        Assert.Equal("1:2:1,2:3:1", Rows(id));
        page.Open("Action=3&ModeEdit=1&DocDetailID=" + detailID + "&DocumentID=" + id + "&DocumentShopID=1&" + Browser.Ids);
        // Amount and unit are changed in one post. The second unit option is unit 3, so the row
        // becomes 2:4:3.
        page.Post("btnSaveMaterial", ("txtAmount", "4"), ("ddlUnit", page.Options("ddlUnit")[1].Value));
        Assert.Equal("2", page.Query("Action"));
        Assert.Equal("1:2:1,2:4:3", Rows(id));
    }

    [Fact]
    public void DeleteCheckedRows() {
        Browser page = Browser.SignedIn().WorkingDocument("1").AddRow("M001", "1").AddRow("M002", "2").AddRow("M003", "3");
        string id = page.Query("DocumentID");
        // One DocDetailID per output line of mysql.
        string[] detailIDs = Browser.Sql("SELECT DocDetailID FROM docdetail WHERE DocumentID = " + id).Split('\n');
        // Deleting with nothing checked removes no row.
        page.Post("btnDelete");
        Assert.Equal("1:1:1,2:2:1,3:3:4", Rows(id));
        // Checked rows are posted as one "chk" field of comma-joined ids, deleting the first and
        // third rows.
        page.Post("btnDelete", ("chk", detailIDs[0] + "," + detailIDs[2]));
        Assert.Equal("2:2:1", Rows(id));
        page.Post("btnDelete", ("chk", detailIDs[1]));
        // With every row deleted, Rows reads NULL.
        Assert.Equal("NULL", Rows(id));
    }
}
