<%-- Stand-in for the back office's sign-in page, which is not part of this project: it signs out, and a posted
     name signs in with Forms authentication and opens the AddReduceStock page with the sample ids. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, System.EventArgs e) {
        if (this.IsPostBack && !string.IsNullOrEmpty(this.txtName.Text)) {
            System.Web.Security.FormsAuthentication.SetAuthCookie(this.txtName.Text, false);
            Response.Redirect("Inventory/AddReduceStock.aspx?LangID=2&StaffID=2&StaffRoleID=2&InvenID=1");
        }
        System.Web.Security.FormsAuthentication.SignOut();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <p>Signed out. Name: <asp:TextBox ID="txtName" runat="server" /> <asp:Button ID="btnSignIn" runat="server" Text="Sign in" /></p>
    </form>
</body>
</html>
