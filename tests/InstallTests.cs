using System.Net;
using Xunit;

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
                    Assert.Equal("/Install/Default.aspx", response.Headers.Location.OriginalString);
                }
            }
        }
    }
}
