<%@ Control Language="C#" Inherits="UserControl_Menu" %>
<div class="menu"><a href="AddReduceStock.aspx<%= Request.Url.Query %>">Inventory</a> | <a href="../logout.aspx">Sign out</a></div>
