<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_OrderList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upnel1" runat="server">
        <ContentTemplate>
            <h2>Orders</h2>
            Order Code: <asp:TextBox ID="txtOrderCode" runat="server" />
            Product: <asp:TextBox ID="txtPName" runat="server" />
            From: <asp:TextBox ID="txtFromDt" runat="server" />
            To: <asp:TextBox ID="txtToDt" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
