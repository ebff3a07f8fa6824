<%-- Stand-in for the back office's sign-in page, which is not part of this project: it signs out, and a posted
     staff id of the staffs table signs in with Forms authentication (the id is the name) and opens the
     AddReduceStock page as that staff member. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, System.EventArgs e) {
        if (this.IsPostBack && !string.IsNullOrEmpty(this.txtName.Text)) {
            POSMySQL.POSControl.CDBUtil objDB = new POSMySQL.POSControl.CDBUtil();
            using (MySql.Data.MySqlClient.MySqlConnection objCnn = objDB.EstablishConnection()) {
                System.Data.DataTable staff = objDB.List("SELECT StaffID, StaffRoleID FROM staffs WHERE StaffID = @p0", objCnn, this.txtName.Text);
                if ((staff.Rows.Count > 0)) {
                    System.Web.Security.FormsAuthentication.SetAuthCookie(System.Convert.ToString(staff.Rows[0]["StaffID"]), false);
                    Response.Redirect("Inventory/AddReduceStock.aspx?LangID=2&StaffID=" + staff.Rows[0]["StaffID"] + "&StaffRoleID=" + staff.Rows[0]["StaffRoleID"] + "&InvenID=1");
                }
            }
        }
        System.Web.Security.FormsAuthentication.SignOut();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <p>Signed out. Staff ID: <asp:TextBox ID="txtName" runat="server" /> <asp:Button ID="btnSignIn" runat="server" Text="Sign in" /></p>
    </form>
</body>
</html>
