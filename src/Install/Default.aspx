<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="ZalroLor.Core" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Blog" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Blog.Entities" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Languages" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        // Kurulmuş bir blog yeniden kurulmaz.
        if (DalberioApp.Db != null)
            Response.Redirect("~/Default.aspx");
    }

    protected void Install_Click(object sender, EventArgs e)
    {
        if (UserName.Text.Length == 0 || Password.Text.Length == 0)
        {
            Message.Text = LanguageManager.Get("InstallFieldsRequired");
            return;
        }

        // Kodun okuduğu her ayar; EncryptionKey'i Create ekler.
        List<Setting> defaultSettings = new List<Setting>();
        string[] names = { "Language.Site", "Language.Admin", "ViewState.Compress", "ViewState.MoveInSession", "EmailConfiguration.Server", "EmailConfiguration.Port", "EmailConfiguration.UserName", "EmailConfiguration.Password", "EmailConfiguration.EnableSsl" };
        string[] values = { "en", "en", "True", "False", "localhost", "25", "", "", "False" };
        for (int i = 0; i < names.Length; i++)
            defaultSettings.Add(new Setting() { Name = names[i], Value = values[i] });

        BlogManager.Create(UserName.Text, Password.Text, defaultSettings);
        LanguageManager.Reload();
        Response.Redirect("~/Default.aspx");
    }
</script>
<html>
<head><title>Install</title></head>
<body>
    <form runat="server">
        <p><asp:Label ID="Message" runat="server" /></p>
        <p>User name: <asp:TextBox ID="UserName" runat="server" /></p>
        <p>Password: <asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
        <asp:Button ID="Install" runat="server" Text="Install" OnClick="Install_Click" />
    </form>
</body>
</html>
