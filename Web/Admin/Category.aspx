<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_Category" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upnel1" runat="server">
        <ContentTemplate>
            <h2>Sub Categories</h2>
            <asp:Label ID="lblSCId" runat="server" Visible="false" />
            Category: <asp:DropDownList ID="ddlcategory" runat="server" />
            Sub Category: <asp:TextBox ID="txtSubCategoryName" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnClearAll" runat="server" Text="Clear" OnClick="btnClearAll_Click" />
            <hr />
            Category: <asp:DropDownList ID="ddlSubCategory" runat="server" />
            <asp:Label ID="lblCategory" runat="server" Visible="false" />
            Sub Category: <asp:TextBox ID="txtSubCategory" runat="server" />
            <asp:Label ID="lblSubCategory" runat="server" Visible="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
            <asp:Panel ID="panelgrid" runat="server">
                <asp:GridView ID="grdCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="grdCategory_RowCommand" OnPageIndexChanging="grdCategory_PageIndexChanging">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:CheckBox ID="Chk_Delete" runat="server" />
                                <asp:Label ID="lblSC_Id" runat="server" Text='<%# Eval("SC_Id") %>' Visible="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="SubCategoryName" HeaderText="Sub Category" />
                        <asp:BoundField DataField="CategoryName" HeaderText="Category" />
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="EDITDATA" CommandArgument='<%# Eval("SC_Id") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
