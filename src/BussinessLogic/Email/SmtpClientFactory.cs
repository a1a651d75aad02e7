using System.Net.Mail;
using System.Net.Configuration;
using System.Net;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core.BussinessLogic.Email
{
    /// <summary>
    /// Contains factory methods to get concrete instances of smtp sender or client that are requested.
    /// </summary>
    public abstract class SmtpClientFactory
    {
        /// <summary>
        /// Creates an smtp client.
        /// </summary>
        public static SmtpClient CreateSmtpClient()
        {
            // All five settings are read on every call; a missing or malformed Port or EnableSsl
            // setting throws before any client is built.
            return SmtpClientFactory.CreateSmtpClient(
                SettingManager.GetStringValue("EmailConfiguration.Server"),
                SettingManager.GetIntegerValue("EmailConfiguration.Port"),
                SettingManager.GetStringValue("EmailConfiguration.UserName"),
                SettingManager.GetStringValue("EmailConfiguration.Password"),
                SettingManager.GetBooleanValue("EmailConfiguration.EnableSsl"));
        }

        /// <summary>
        /// Creates an smtp client.
        /// </summary>
        /// <param name="server">Host</param>
        /// <param name="port">Port</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        /// <param name="enableSsl">Enables SSL.</param>
        public static SmtpClient CreateSmtpClient(string server, int port, string userName, string password, bool enableSsl)
        {
            SmtpClient client = new SmtpClient(server, port);

            // Credentials are set only when both name and password are non-empty; otherwise the
            // client keeps its default credential behaviour.
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(userName, password);
            }

            // EnableSsl is applied in every case, independent of whether credentials were
            // supplied.
            client.EnableSsl = enableSsl;

            return client;
        }
    }
}
