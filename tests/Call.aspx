<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Import Namespace="System.Net.Mail" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Email" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Themes" %>
<%@ Import Namespace="ZalroLor.Core.Tools.MediaConverters" %>
<script runat="server">
    // Test page, copied into the served root by the tests: runs the call that the query names inside
    // the host and writes its result, or the exception's type and message.
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            Response.Write(Run(Request.QueryString["call"], Request.QueryString));
        }
        catch (Exception ex)
        {
            Response.Write(ex.GetType().FullName + ": " + ex.Message);
        }
    }

    private object Run(string call, NameValueCollection query)
    {
        switch (call)
        {
            case "GetThemes":
                return string.Join("\n", ThemeManager.GetThemes().ConvertAll(theme => theme.Name + "|" + theme.Version + "|" + theme.Author + "|" + theme.WebSite));
            case "Send":
                MailMessageGenerator generator = new MailMessageGenerator() { FromMailAddress = new MailAddress(query["from"]), Subject = query["subject"], Body = "<p>" + query["body"] + "</p>" };
                foreach (string to in query["to"].Split(','))
                    generator.ToMailAddresses.Add(new MailAddress(to));
                EmailManager.Send(generator.GetMailMesssage());
                return "sent";
            case "SendNull":
                EmailManager.Send(null);
                return "sent";
            case "Convert":
                return MediaConverter.Convert(query["raw"], query["target"]);
            case "TakeScreenShoot":
                MediaConverter.TakeScreenShoot(query["video"], query["target"], query["duration"]);
                return "taken";
        }
        return "unknown call";
    }
</script>
