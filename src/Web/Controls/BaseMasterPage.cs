using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZalroLor.Core.BussinessLogic.Blog;
using ZalroLor.Core.BussinessLogic.Blog.Entities;
using ZalroLor.Core.Helpers;
using ZalroLor.Core.BussinessLogic.Themes;

namespace ZalroLor.Core.Web.Controls
{
    /// <summary>
    /// Hiçbir şekilde değiştirme master üzerindeki değişken değerlerini eleman :)
    /// </summary>
    public class BaseMasterPage : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Set by the owner of the page; nothing here loads it, so it stays null until assigned.
        /// </summary>
        private Theme _ThemeInfo;

        /// <summary>
        /// Bu temaya atanmış değerleri göstermek için.
        /// </summary>
        public Theme ThemeInfo
        {
            get
            {
                return _ThemeInfo;
            }
            set
            {
                _ThemeInfo = value;
            }
        }
    }
}
