<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_Tax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upnel1" runat="server">
        <ContentTemplate>
            <h2>Tax</h2>
            <asp:Label ID="lblTaxId" runat="server" />
            CGST: <asp:TextBox ID="txtCGST" runat="server" />
            SGST: <asp:TextBox ID="txtSGST" runat="server" />
            IGST: <asp:TextBox ID="txtIGST" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnClearAll" runat="server" Text="Clear" OnClick="btnClearAll_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
