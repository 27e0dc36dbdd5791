<%@ Page Language="C#" Inherits="Admin_Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Login</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        User Name: <asp:TextBox ID="txtUserName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserName" ErrorMessage="*" />
        Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="*" />
        <asp:Button ID="btnSubmit" runat="server" Text="Login" OnClick="btnSubmit_Click" />
        <a href="ForgotPassword.aspx">Forgot Password?</a>
    </form>
</body>
</html>
