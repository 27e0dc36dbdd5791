<%@ Page Language="C#" Inherits="Admin_ForgotPassword" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Forgot Password</title></head>
<body>
    <form id="form1" runat="server">
        User Name: <asp:TextBox ID="txtuName" runat="server" />
        Email: <asp:TextBox ID="txtemail" runat="server" />
        <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtemail" ErrorMessage="*" />
        <asp:Button ID="btnsubmit" runat="server" Text="Submit" OnClick="btnsubmit_Click" />
        <asp:Label ID="lblmsg" runat="server" />
        <a href="Login.aspx">Login</a>
    </form>
</body>
</html>
