<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_ProductHistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Products</h2>
    Category: <asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" />
    Sub Category: <asp:DropDownList ID="ddlSubCategory" runat="server" />
    Product: <asp:TextBox ID="txtProduct" runat="server" />
    <asp:Label ID="lblCategory" runat="server" Visible="false" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
    <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
    <asp:Button ID="BtnNew" runat="server" Text="New" OnClick="BtnNew_Click" />
    <asp:Button ID="btnNewArrival" runat="server" Text="New Arrival" OnClick="btnNewArrival_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
    <div id="divgrdProduct" runat="server">
        <asp:GridView ID="grdProduct" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnPageIndexChanging="grdProduct_PageIndexChanging" OnRowCommand="grdProduct_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="Chk_Delete" runat="server" />
                        <asp:Label ID="lblPrd_Id" runat="server" Text='<%# Eval("Prd_Id") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ProductName" HeaderText="Product" />
                <asp:BoundField DataField="CategoryName" HeaderText="Category" />
                <asp:BoundField DataField="SubCategoryName" HeaderText="Sub Category" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="EDITDATA" CommandArgument='<%# Eval("Prd_Id") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    <div id="divNewArrival" runat="server" visible="false">
        <asp:GridView ID="grdNewArrival" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            DataKeyNames="OrderingNo,Prd_Id" OnPageIndexChanging="grdNewArrival_PageIndexChanging" OnRowCommand="grdNewArrival_RowCommand">
            <Columns>
                <asp:BoundField DataField="OrderingNo" HeaderText="Order" />
                <asp:BoundField DataField="ProductName" HeaderText="Product" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="EDITDATA" CommandArgument='<%# Eval("Prd_Id") %>' />
                        <asp:Button ID="btnUp" runat="server" Text="Up" CommandName="Up" CommandArgument='<%# ((GridViewRow)Container).RowIndex %>' />
                        <asp:Button ID="btnDown" runat="server" Text="Down" CommandName="Down" CommandArgument='<%# ((GridViewRow)Container).RowIndex %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
