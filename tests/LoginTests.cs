/*
 * Tests the login page of an installed Site. The right password sets the authentication cookie and
 * redirects, while wrong or empty fields are refused. View state is kept where the settings say.
 * AssertPostBackKeepsState runs under each view-state setting to show the failed-login message
 * coming back from view state. Each settings change restarts the site through SetSettings, and
 * earlier changes stay in effect.
 */
using System.Net;
using Xunit;

namespace ZalroLor.Core.Tests
{
    public class LoginTests
    {
        private const string LoginFailed = "The user name or the password is wrong.";

        [Fact]
        public void TheRightPasswordSetsTheAuthCookieAndRedirects()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                var response = site.Login("/Login.aspx", "admin", "secret");
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal("/Default.aspx", response.Headers.Location.OriginalString);
                Assert.True(site.HasAuthCookie);

                // A local ReturnUrl, URL-encoded in the query, is decoded and followed.
                response = site.Login("/Login.aspx?ReturnUrl=%2fDefault.aspx%3fpage%3d2", "admin", "secret");
                Assert.Equal("/Default.aspx?page=2", response.Headers.Location.OriginalString);

                // A ReturnUrl pointing to another host is not followed, and the login falls back
                // to the home page.
                response = site.Login("/Login.aspx?ReturnUrl=http%3a%2f%2fexample.com%2f", "admin", "secret");
                Assert.Equal("/Default.aspx", response.Headers.Location.OriginalString);
            }
        }

        [Fact]
        public void AWrongPasswordOrEmptyFieldsAreRefused()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // A wrong password and two empty fields both stay on the page with the message and
                // set no cookie.
                foreach (string[] fields in new[] { new[] { "admin", "wrong" }, new[] { "", "" } })
                {
                    var response = site.Login("/Login.aspx", fields[0], fields[1]);
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Contains(LoginFailed, Site.Text(response));
                    Assert.False(site.HasAuthCookie);
                }
            }
        }

        [Fact]
        public void ViewStateIsStoredAsTheSettingsSay()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // As installed: compressed, in the page's own field.
                Assert.Contains("name=\"__DalberioViewState\"", site.Text("/Login.aspx"));
                AssertPostBackKeepsState(site);
                // Dropping the hidden field whose name ends with __DalberioViewState makes the
                // postback fail with 500.
                var response = site.Submit("/Login.aspx", "__DalberioViewState", null);
                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                Assert.Contains("Dalberio ViewState not found in current request", Site.Text(response));

                site.SetSettings("ViewState.MoveInSession", "True");
                // With MoveInSession the page carries no such hidden field, yet the postback must
                // still bring the message back.
                Assert.DoesNotContain("__DalberioViewState", AssertPostBackKeepsState(site));

                site.SetSettings("ViewState.Compress", "False");
                // MoveInSession is still True from before. With compression off, the page is
                // expected to carry only the standard __VIEWSTATE field, with a value.
                string page = AssertPostBackKeepsState(site);
                Assert.DoesNotContain("__DalberioViewState", page);
                Assert.Matches("name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"[^\"]+\"", page);
            }
        }

        /// <summary>
        /// The failed-login message is kept in the Label's view state; a postback without the button shows it again only from there,
        /// also after another page of the same session was opened.
        /// </summary>
        private static string AssertPostBackKeepsState(Site site)
        {
            // The failed login returns the page with the message and its state in hidden fields,
            // which is the page posted back below.
            string page = Site.Text(site.Login("/Login.aspx", "admin", "wrong"));
            Assert.Contains(LoginFailed, page);
            site.Get("/Default.aspx");
            // PostBack with no field names sends only the hidden fields, so Login is not pressed.
            Assert.Contains(LoginFailed, Site.Text(site.PostBack("/Login.aspx", page)));
            return page;
        }
    }
}
