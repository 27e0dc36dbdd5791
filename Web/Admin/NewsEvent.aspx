<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_NewsEvent" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>News &amp; Events</h2>
    <asp:Label ID="lblNEId" runat="server" Visible="false" />
    Title: <asp:TextBox ID="txtTitle" runat="server" />
    Date (dd/MM/yyyy): <asp:TextBox ID="txtDt" runat="server" />
    Description: <asp:TextBox ID="txtDisc" runat="server" TextMode="MultiLine" />
    Image: <asp:FileUpload ID="imgUpload" runat="server" />
    <asp:HyperLink ID="hl1" runat="server" Target="_blank" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnClearAll" runat="server" Text="Clear" OnClick="btnClearAll_Click" />
    <hr />
    <asp:Label ID="lblTitle" runat="server" Visible="false" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
    <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
    <asp:GridView ID="grdNE" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnRowCommand="grdNE_RowCommand" OnPageIndexChanging="grdNE_PageIndexChanging" OnRowDataBound="grdNE_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="Chk_Delete" runat="server" />
                    <asp:Label ID="lblNE_Id" runat="server" Text='<%# Eval("NE_Id") %>' Visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Title" HeaderText="Title" />
            <asp:BoundField DataField="Date" HeaderText="Date" />
            <asp:BoundField DataField="ImageName" HeaderText="Image" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="EDITDATA" CommandArgument='<%# Eval("NE_Id") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
