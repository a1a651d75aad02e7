/*
 * Tests helpers that depend on the web host by running them in a started Site through Call.aspx
 * and comparing the trimmed answer. Each test installs a blog first. The settings and language
 * tests then change the data file through SetSettings, which restarts the site, before they make
 * their calls.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ZalroLor.Core.Tests
{
    /// <summary>
    /// Helpers that need HttpContext or DalberioApp.Db, run inside the host through Call.aspx.
    /// </summary>
    public class HostHelperTests
    {
        [Fact]
        public void CacheHelperAddsGetsAndClears()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                Assert.Equal("added", site.Call("CacheAdd&key=k&value=v"));
                Assert.Equal("True", site.Call("CacheExists&key=k"));
                // CacheGet answers whether the key was found, then the value.
                Assert.Equal("True v", site.Call("CacheGet&key=k"));
                Assert.Equal("False True", site.Call("CacheGetStringBuilder&key=k"));
                Assert.Equal("cleared", site.Call("CacheClear&key=k"));
                // After clearing, both the existence check and the read report False.
                Assert.Equal("False", site.Call("CacheExists&key=k"));
                Assert.Equal("False", site.Call("CacheGet&key=k"));
            }
        }

        [Fact]
        public void RequestHelperReadsATypedQueryOrFormValue()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                Assert.Equal("42", site.Call("RequestGet&number=42"));
                // A value that does not parse as a number and a missing value both give the
                // default -1.
                Assert.Equal("-1", site.Call("RequestGet&number=abc"));
                Assert.Equal("-1", site.Call("RequestGet"));
                // RequestGetFrom is expected to ignore the query value 42 and return its default
                // 5.
                Assert.Equal("5", site.Call("RequestGetFrom&number=42"));
                var form = new Dictionary<string, string> { { "number", "7" } };
                // Posted through Post rather than Call, so the answer is trimmed here. The same
                // call reads a form field when no query value is given.
                Assert.Equal("7", Site.Text(site.Post("/Call.aspx?call=RequestGet", form)).Trim());
            }
        }

        [Fact]
        public void SettingManagerReadsEachTypeFromTheDataFile()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // Test.Decimal does not exist after install, so SetSettings adds it. The port
                // replaces the installed value.
                site.SetSettings("EmailConfiguration.Port", "2525", "Test.Decimal", "1.5");
                Assert.Equal("en", site.Call("GetStringValue&name=Language.Site"));
                Assert.Equal("2525", site.Call("GetIntegerValue&name=EmailConfiguration.Port"));
                // ViewState.Compress is True as installed.
                Assert.Equal("True", site.Call("GetBooleanValue&name=ViewState.Compress"));
                Assert.Equal("1.5", site.Call("GetDecimalValue&name=Test.Decimal"));
                Assert.Equal("", site.Call("GetStringValue&name=Missing"));
                // A missing name gives an empty string as text but a FormatException when read as
                // an integer, so numbers get no default.
                Assert.StartsWith("System.FormatException: ", site.Call("GetIntegerValue&name=Missing"));
            }
        }

        [Fact]
        public void LanguageManagerReadsTheLanguagesThatTheSettingsName()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // A Turkish word file is added, and only the admin language setting is switched to
                // it.
                File.WriteAllText(Path.Combine(site.Root, "App_Data/Language/tr.xml"), "<language><word><key>LoginFailed</key><value>Hatalı giriş.</value></word></language>");
                site.SetSettings("Language.Admin", "tr");
                // Get still follows the site language and returns the English text, while Admin
                // follows Language.Admin.
                Assert.Equal("The user name or the password is wrong.", site.Call("Get&key=LoginFailed"));
                Assert.Equal("Hatalı giriş.", site.Call("Admin&key=LoginFailed"));
            }
        }
    }
}
