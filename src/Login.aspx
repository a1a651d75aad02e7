<%@ Page Language="C#" Inherits="ZalroLor.Core.Web.Controls.BasePage" Title="Login" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Languages" %>
<script runat="server">
    protected void Login_Click(object sender, EventArgs e)
    {
        // Başarılı girişte Login kendisi yönlendirir.
        if (!UserManager.Login(UserName.Text, Password.Text))
            Message.Text = LanguageManager.Get("LoginFailed");
    }
</script>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p><asp:Label ID="Message" runat="server" /></p>
    <p>User name: <asp:TextBox ID="UserName" runat="server" /></p>
    <p>Password: <asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
    <asp:Button ID="Login" runat="server" Text="Login" OnClick="Login_Click" />
</asp:Content>
