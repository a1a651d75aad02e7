<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Import Namespace="System.Net.Mail" %>
<%@ Import Namespace="System.Text" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Email" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Languages" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Settings" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Themes" %>
<%@ Import Namespace="ZalroLor.Core.Helpers" %>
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
            case "CacheAdd":
                CacheHelper.Add(query["value"], query["key"], 1);
                return "added";
            case "CacheExists":
                return CacheHelper.Exists(query["key"]);
            case "CacheGet":
                string text;
                return CacheHelper.Get(query["key"], out text) + " " + text;
            case "CacheGetStringBuilder":
                StringBuilder builder;
                return CacheHelper.Get(query["key"], out builder) + " " + (builder == null);
            case "CacheClear":
                CacheHelper.Clear(query["key"]);
                return "cleared";
            case "RequestGet":
                return RequestHelper.Get<int>("number", -1);
            case "RequestGetFrom":
                return new HttpRequest("", "http://localhost/", "number=5").Get<int>("number");
            case "GetStringValue":
                return SettingManager.GetStringValue(query["name"]);
            case "GetIntegerValue":
                return SettingManager.GetIntegerValue(query["name"]);
            case "GetBooleanValue":
                return SettingManager.GetBooleanValue(query["name"]);
            case "GetDecimalValue":
                return SettingManager.GetDecimalValue(query["name"]);
            case "Get":
                return LanguageManager.Get(query["key"]);
            case "Admin":
                return LanguageManager.Admin(query["key"]);
        }
        return "unknown call";
    }
</script>
