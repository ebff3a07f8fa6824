<%@ Page Language="C#" AutoEventWireup="false" Inherits="Inventory_AddReduceStock_New" ValidateRequest="false" %>
<%@ Register Src="~/UserControl/Menu.ascx" TagPrefix="uc" TagName="Menu" %>
<%@ Register Src="~/UserControl/Footer.ascx" TagPrefix="uc" TagName="Footer" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Add/Reduce Stock</title>
    <style>
        body { font-family: sans-serif; font-size: 14px; }
        table.grid { border-collapse: collapse; width: 100%; }
        table.grid th, table.grid td { border: 1px solid #ccc; padding: 3px; }
        .row0 { background: #f4f4f4; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <uc:Menu ID="menu" runat="server" />
    <h2><asp:Label ID="lt" runat="server" /></h2>
    <p>
        <button id="btnHomePage" runat="server" type="button"></button>
        <button id="btnCreateDocument" runat="server" type="button"></button>
        <button id="btnCreateDocumentfromTemplate" runat="server" type="button"></button>
        <button id="btnSeachDocument" runat="server" type="button"></button>
        <button id="btnSave" runat="server" type="button" validationgroup="doc"></button>
        <button id="btnTemplate" runat="server" type="button">Template</button>
        <button id="btnAppove" runat="server" type="button" validationgroup="doc"></button>
        <button id="btnCancelDocment" runat="server" type="button"></button>
        <button id="btnPreview" runat="server" type="button">Preview</button>
        <button id="btnPrint" runat="server" type="button"></button>
    </p>
    <asp:HiddenField ID="hdfDocumentID" runat="server" />
    <asp:HiddenField ID="hdfDocumentShopID" runat="server" />
    <asp:HiddenField ID="hdfIndexList" runat="server" />
    <asp:HiddenField ID="hdfAuthoizeWindows" runat="server" />
    <table>
        <tr><td colspan="4"><b><asp:Label ID="lbDocumentName" runat="server" /></b></td></tr>
        <tr>
            <td><asp:Label ID="lb1" runat="server" /></td><td><asp:Label ID="lbDocumentStatus" runat="server" /></td>
            <td><asp:Label ID="lb2" runat="server" /></td><td><asp:Label ID="lbDocumentNumber" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lb3" runat="server" /></td>
            <td><asp:DropDownList ID="ddlInv" runat="server" AutoPostBack="true" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlInv" ValidationGroup="doc" Text="*" />
                &rarr; <asp:DropDownList ID="ddlToInv" runat="server" /></td>
            <td><asp:Label ID="lb5" runat="server" /></td>
            <td><asp:DropDownList ID="RdoDocs_DdlDay" runat="server" /> <asp:DropDownList ID="RdoDocs_DdlMonth" runat="server" /> <asp:DropDownList ID="RdoDocs_DdlYear" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lb4" runat="server" /></td>
            <td><asp:DropDownList ID="ddlAddReduce" runat="server" AutoPostBack="true" /></td>
            <td><asp:Label ID="lb8" runat="server" /> / <asp:Label ID="lb7" runat="server" /></td>
            <td><asp:DropDownList ID="RdoDues_DdlDay" runat="server" /> <asp:DropDownList ID="RdoDues_DdlMonth" runat="server" /> <asp:DropDownList ID="RdoDues_DdlYear" runat="server" />
                <asp:TextBox ID="txtNote" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNote" ValidationGroup="doc" Text="*" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lb55" runat="server" /></td>
            <td colspan="3"><asp:DropDownList ID="ddlDocumentType" runat="server" />
                <button id="cmdEditMultipleDocDetail" runat="server" type="button"></button></td>
        </tr>
    </table>
    <table class="grid">
        <thead>
            <tr>
                <th>#</th><th><span id="chk" runat="server"></span></th>
                <th><asp:Label ID="lh1" runat="server" /></th><th><asp:Label ID="lh2" runat="server" /></th>
                <th><asp:Label ID="lh99" runat="server" /></th><th><asp:Label ID="lh3" runat="server" /></th>
                <th><asp:Label ID="lh4" runat="server" /></th><th></th>
            </tr>
        </thead>
        <tbody>
            <asp:Label ID="tr1" runat="server" />
            <tr id="trEdit" runat="server">
                <td><button id="btnDelete" runat="server" type="button"></button></td>
                <td><button id="btnCancelMaterial" runat="server" type="button"></button></td>
                <td><asp:TextBox ID="txtCode" runat="server" AutoPostBack="true" /><button id="btnSearchMaterial" runat="server" type="button">...</button></td>
                <td><asp:Label ID="lbMaterialName" runat="server" /></td>
                <td><asp:Label ID="lbMaterialStock" runat="server" /></td>
                <td><asp:TextBox ID="txtAmount" runat="server" /></td>
                <td><asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" /></td>
                <td><button id="btnSaveMaterial" runat="server" type="button"></button>
                    <asp:HiddenField ID="hdfMaterialID" runat="server" />
                    <asp:HiddenField ID="hdfMaterialUnitID" runat="server" />
                    <asp:HiddenField ID="hdfDocDetailID" runat="server" />
                    <asp:HiddenField ID="hdfStockOnHand" runat="server" /></td>
            </tr>
            <asp:Label ID="tr2" runat="server" />
        </tbody>
        <asp:Label ID="ft" runat="server" />
    </table>
    <div id="responseText" runat="server"><asp:Label ID="msgResponse" runat="server" ForeColor="Red" /></div>
    <asp:HiddenField ID="hfd_action_button" runat="server" />
    <uc:Footer ID="Footer1" runat="server" />
</form>
</body>
</html>
