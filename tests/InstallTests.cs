/*
 * End-to-end tests of installation and of how the blog data lives on disk, each on its own Site.
 * Before a data file exists, every request is redirected to the installer. Installing writes the
 * data file that the themed home page then shows, with one post and one comment on it. Later tests
 * edit the file while the site is stopped, or touch Web.config so the application ends, saves and
 * writes a backup. The last test removes the theme's info file to see the failure page.
 */
using System.IO;
using System.Net;
using Xunit;
using ZalroLor.Core.BussinessLogic.Blog;
using ZalroLor.Core.BussinessLogic.Blog.Entities;

namespace ZalroLor.Core.Tests
{
    public class InstallTests
    {
        [Fact]
        public void WithoutBlogDataEveryPageGoesToTheInstaller()
        {
            using (Site site = new Site())
            {
                foreach (string path in new[] { "/", "/Default.aspx" })
                {
                    var response = site.Get(path);
                    Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                    // The installer is reached through a 302 whose Location is relative to the
                    // site.
                    Assert.Equal("/Install/Default.aspx", response.Headers.Location.OriginalString);
                }
            }
        }

        [Fact]
        public void InstallWritesTheBlogThatTheThemedHomePageShows()
        {
            using (Site site = new Site())
            {
                // A successful install redirects to the home page.
                Assert.Equal("/Default.aspx", site.Install("admin", "secret").Headers.Location.OriginalString);

                BlogData data = site.Data();
                Assert.Equal("admin", data.Info.Username);
                // Only that the stored password differs from the one typed is checked, not its
                // form.
                Assert.NotEqual("secret", data.Info.Password);
                Post post = Assert.Single(data.Posts);
                Assert.Equal(post.PostID, Assert.Single(data.Comments).PostID);
                // Install generates a 16-character encryption key and turns view-state compression
                // on.
                Assert.Equal(16, data.Settings.Find(item => item.Name == "EncryptionKey").Value.Length);
                Assert.Equal("True", data.Settings.Find(item => item.Name == "ViewState.Compress").Value);

                string home = site.Text("/");
                Assert.Contains("<h2>Welcome to the blog</h2>", home);
                Assert.Contains("unembellished 1.0 by ZalroLor, http://localhost/", home);

                // Once the blog exists the installer changes nothing.
                string before = File.ReadAllText(site.DataFile);
                Assert.Equal("/Default.aspx", site.Install("other", "other").Headers.Location.OriginalString);
                // The file text must be identical, so not even a rewrite with the same data
                // happened.
                Assert.Equal(before, File.ReadAllText(site.DataFile));
            }
        }

        [Fact]
        public void AnEmptyFieldCreatesNothing()
        {
            using (Site site = new Site())
            {
                // Each pair leaves one field empty.
                foreach (string[] fields in new[] { new[] { "admin", "" }, new[] { "", "secret" } })
                {
                    var response = site.Install(fields[0], fields[1]);
                    // An empty field keeps the form on the page with status 200 and a message, and
                    // writes no data file.
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Contains("Enter a user name and a password.", Site.Text(response));
                    Assert.False(File.Exists(site.DataFile));
                }
            }
        }

        [Fact]
        public void TheBlogIsLoadedAtStartAndSavedWithABackupAtTheEnd()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                site.Stop();
                BlogData data = site.Data();
                // The title is changed on disk while the site is down, so the next start must load
                // it from the file.
                data.Posts[0].Title = "Kept across restarts";
                site.Save(data);
                site.Start();
                Assert.Contains("Kept across restarts", site.Text("/"));

                string before = File.ReadAllText(site.DataFile);
                site.Restart();
                // Ending the application saves after copying the old file to the backup, so the
                // backup equals the file as it was before the restart.
                Assert.Equal(before, File.ReadAllText(site.BackupFile));
                Assert.Contains("Kept across restarts", site.Text("/"));
            }
        }

        [Fact]
        public void WithoutTheThemesInfoAPageFailsWithThemeNotLoaded()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // Without the active theme's info.xml, the next page request fails with 500 and
                // the theme error message.
                File.Delete(Path.Combine(site.Root, "Themes/unembellished/info.xml"));
                var response = site.Get("/");
                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                Assert.Contains("The theme could not be loaded.", Site.Text(response));
            }
        }
    }
}
