<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_City" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upnel1" runat="server">
        <ContentTemplate>
            <h2>Cities</h2>
            <asp:Label ID="lblCityId" runat="server" Visible="false" />
            State: <asp:DropDownList ID="ddlState" runat="server" />
            City: <asp:TextBox ID="txtCity" runat="server" />
            Transport %: <asp:TextBox ID="txtTP" runat="server" />
            Kilometer: <asp:TextBox ID="txtkilometer" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnClearAll" runat="server" Text="Clear" OnClick="btnClearAll_Click" />
            <hr />
            State: <asp:DropDownList ID="ddlState1" runat="server" />
            <asp:Label ID="lblState" runat="server" Visible="false" />
            City: <asp:TextBox ID="txtCity1" runat="server" />
            <asp:Label ID="lblCity1" runat="server" Visible="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
            <asp:Panel ID="panelgrid" runat="server">
                <asp:GridView ID="grdCity" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                    OnRowCommand="grdCity_RowCommand" OnPageIndexChanging="grdCity_PageIndexChanging">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:CheckBox ID="Chk_Delete" runat="server" />
                                <asp:Label ID="lblCity_Id" runat="server" Text='<%# Eval("City_Id") %>' Visible="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="CityName" HeaderText="City" />
                        <asp:BoundField DataField="StateName" HeaderText="State" />
                        <asp:BoundField DataField="TransportPercent" HeaderText="Transport %" />
                        <asp:BoundField DataField="City_Kilometer" HeaderText="Kilometer" />
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="EDITDATA" CommandArgument='<%# Eval("City_Id") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
