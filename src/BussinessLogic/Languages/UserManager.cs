/*
 * Checks a login against the single username and encrypted password stored in DalberioApp.Db.Info.
 * On a match, it issues a forms-authentication ticket and cookie and redirects the browser. The
 * stored password is decrypted with the key named by the EncryptionKey setting, so that setting
 * must be the one used when the password was encrypted.
 */
using System;
using System.Web;
using System.Web.Security;

using ZalroLor.Core.Helpers;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core.BussinessLogic.Languages
{
    public abstract class UserManager
    {
        /// <summary>
        /// Ana Sayfaya Erişim
        /// </summary>
        /// <param name="username">Kullanıcı Adı</param>
        public static bool Login(string username, string password)
        {
            string decryptedPassword = EncryptionHelper.Decrypt(SettingManager.GetStringValue("EncryptionKey"), DalberioApp.Db.Info.Password);
            if (DalberioApp.Db.Info.Username != username || decryptedPassword != password)
                return false;

            // A random GUID serves as both the ticket's name and its user data.
            string userData = Guid.NewGuid().ToString();
            // The ticket is valid for one day from now and is not persistent; the cookie built
            // below expires after 90 minutes.
            FormsAuthenticationTicket authTicket = new FormsAuthenticationTicket(1, userData, DateTime.Now, DateTime.Now.AddDays(1), false, userData, FormsAuthentication.FormsCookiePath);
            string encTicket = FormsAuthentication.Encrypt(authTicket);
            FormsAuthentication.SetAuthCookie(username, true);

            HttpCookie userCookie = new HttpCookie(FormsAuthentication.FormsCookieName, encTicket);
            userCookie.Expires = DateTime.Now.AddMinutes(90);
            HttpContext.Current.Request.Cookies.Add(userCookie);

            // Yalnızca bu sitedeki bir yola dönülür; başka adresler varsayılan adrese gider.
            string returnUrl = HttpUtility.UrlDecode(HttpContext.Current.Request.QueryString["ReturnUrl"]);
            if (returnUrl != null && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\"))
                HttpContext.Current.Response.Redirect(returnUrl);
            else
                HttpContext.Current.Response.Redirect(FormsAuthentication.DefaultUrl);

            return false;
        }
    }
}
