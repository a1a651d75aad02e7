using System;
using System.Net.Mail;
using System.Net.Configuration;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core.BussinessLogic.Email
{
    public class EmailManager
    {
        private static SmtpClient _smtpClient;

        /// <summary>
        /// The client is built once from settings; later changes to e-mail settings take effect
        /// only after a restart.
        /// </summary>
        static EmailManager()
        {
            _smtpClient = SmtpClientFactory.CreateSmtpClient();
        }

        /// <summary>
        /// E-mail göndeirir
        /// </summary>
        /// <param name="mailMessage">Email</param>
        public static void Send(MailMessage mailMessage)
        {
            // A null message is rejected before the shared client is used.
            if (mailMessage == null) throw new ArgumentException("mailMessage");

            // The shared client sends one message at a time, so concurrent sends wait their turn.
            lock (_smtpClient)
                _smtpClient.Send(mailMessage);
        }
    }
}
