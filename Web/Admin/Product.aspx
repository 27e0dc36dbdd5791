<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_Product" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Product</h2>
    <input type="hidden" id="hdnPrd_Id" runat="server" />
    <table>
        <tr><td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" /></td></tr>
        <tr><td>Sub Category</td><td><asp:DropDownList ID="ddlSubCategory" runat="server" /></td></tr>
        <tr><td>Product Name</td><td><asp:TextBox ID="txtProductName" runat="server" /></td></tr>
        <tr><td>Description</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
        <tr id="trLocation" runat="server" visible="false"><td>Location</td><td><asp:TextBox ID="txtLocation" runat="server" /></td></tr>
        <tr><td>Packages</td><td>
            <asp:CheckBox ID="chkKG" runat="server" Text="KG" />
            <asp:CheckBox ID="Chk5ltr" runat="server" Text="5 Ltr" />
            <asp:CheckBox ID="Chk20ltr" runat="server" Text="20 Ltr" />
            <asp:CheckBox ID="Chk35ltr" runat="server" Text="35 Ltr" />
            <asp:CheckBox ID="ChkBarrel" runat="server" Text="Barrel" />
            <asp:CheckBox ID="ChkBulk" runat="server" Text="Bulk" />
            <asp:CheckBox ID="ChkUnit" runat="server" Text="Unit" />
            <asp:CustomValidator ID="cvPackages" runat="server" OnServerValidate="CheckValidate" ErrorMessage="Select at least one package" />
        </td></tr>
        <tr><td>Min Quantity</td><td><asp:TextBox ID="txtMinQty" runat="server" /></td></tr>
        <tr><td>Basic Price</td><td><asp:TextBox ID="txtBasicPrice" runat="server" /></td></tr>
        <tr><td>Barrel Cost</td><td><asp:TextBox ID="txtBarrelCost" runat="server" /></td></tr>
        <tr><td>CGST</td><td><asp:TextBox ID="txtCGST" runat="server" /></td></tr>
        <tr><td>SGST</td><td><asp:TextBox ID="txtSGST" runat="server" /></td></tr>
        <tr><td>IGST</td><td><asp:TextBox ID="txtIGST" runat="server" /></td></tr>
        <tr><td>In Stock</td><td><asp:CheckBox ID="chk_stock" runat="server" /></td></tr>
        <tr><td>New Arrival</td><td><asp:CheckBox ID="ChkNewArrival" runat="server" /></td></tr>
        <tr><td>Image</td><td><asp:FileUpload ID="FU_IMG" runat="server" />
            <asp:Image ID="img" runat="server" Visible="false" /> <asp:HyperLink ID="hl1" runat="server" Target="_blank" /></td></tr>
        <tr><td>PDF</td><td><asp:FileUpload ID="FU_PDF" runat="server" /> <asp:HyperLink ID="hl2" runat="server" Target="_blank" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" CausesValidation="false" />
</asp:Content>
