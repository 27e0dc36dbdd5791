<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_Test" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:CheckBox ID="chkKG" runat="server" Text="KG" />
    <asp:CheckBox ID="Chk5ltr" runat="server" Text="5 Ltr" />
    <asp:CheckBox ID="Chk20ltr" runat="server" Text="20 Ltr" />
    <asp:CheckBox ID="Chk35ltr" runat="server" Text="35 Ltr" />
    <asp:CheckBox ID="ChkBarrel" runat="server" Text="Barrel" />
    <asp:CheckBox ID="ChkBulk" runat="server" Text="Bulk" />
    <asp:CheckBox ID="ChkUnit" runat="server" Text="Unit" />
    <asp:CustomValidator ID="cvPackages" runat="server" OnServerValidate="CheckValidate" ErrorMessage="Select at least one package" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="Button1_Click" />
</asp:Content>
