<%@ Page Language="C#" Inherits="Test" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Enquiry</title></head>
<body>
    <form id="form1" runat="server">
        Your Email: <asp:TextBox ID="txtsend" runat="server" />
        <asp:Button ID="btnsend" runat="server" Text="Send" OnClick="btnsend_Click" />
    </form>
</body>
</html>
