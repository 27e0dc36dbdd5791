<%@ Page Language="C#" MasterPageFile="~/Admin/Admin.master" Inherits="Admin_ChangePassword" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upnel1" runat="server">
        <ContentTemplate>
            <asp:Label ID="Label1" runat="server" Text="Change Password" />
            Old Password: <asp:TextBox ID="txtOldPswd" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="rfvOld" runat="server" ControlToValidate="txtOldPswd" ErrorMessage="*" ValidationGroup="save" />
            New Password: <asp:TextBox ID="txtNewPswd" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="rfvNew" runat="server" ControlToValidate="txtNewPswd" ErrorMessage="*" ValidationGroup="save" />
            Confirm Password: <asp:TextBox ID="txtConfPswd" runat="server" TextMode="Password" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" ValidationGroup="save" />
            <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" CausesValidation="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
