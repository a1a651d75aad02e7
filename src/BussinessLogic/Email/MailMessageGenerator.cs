/*
 * Collects sender, recipients, content and attachments in settable properties and turns them into
 * a System.Net.Mail.MailMessage on demand. The constructor gives the three recipient lists empty
 * instances, an HTML body, one try and an empty subject and body, so a caller usually only sets
 * FromMailAddress, adds recipients and fills the text. GetMailMesssage then copies everything onto
 * a fresh message on each call, fixing UTF-8 for subject and body. Views, linked resources and
 * attachments are null until set and are skipped while null.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;

namespace ZalroLor.Core.BussinessLogic.Email
{
    /// <summary>
    /// Eposta gönderimi için gerekli olan bütün bilgileri tutar.
    /// </summary>
    /// <remarks>
    /// Bu class kullanıcıların email göndermek için[MailMessage] class'ını her
    /// kullanmalarına gerek kalmasın diye oluturulmuştur.
    /// </remarks>
    public class MailMessageGenerator
    {
        private MailAddress fromMailAddress;
        private MailAddress replyToMailAddress;

        private List<MailAddress> toMailAddresses;
        private List<MailAddress> bccMailAddresses;
        private List<MailAddress> ccMailAddresses;

        private AlternateViewCollection alternateViews;
        private LinkedResourceCollection linkedSources;
        private AttachmentCollection attachments;
        /// <summary>
        /// Defaults to 1 in the constructor; GetMailMesssage does not read it, so any retry
        /// handling lives with the caller.
        /// </summary>
        int numberOfTry;

        private string subject;
        private string body;
        private bool isBodyHtml;
        /// <summary>
        /// Left unset, it keeps the enum's zero value, MailPriority.Normal.
        /// </summary>
        private MailPriority priority;

        /// <summary>
        /// Epostayı gönderen nesne.
        /// </summary>
        public MailAddress FromMailAddress
        {
            get { return fromMailAddress; }
            set { fromMailAddress = value; }
        }

        /// <summary>
        /// Epostaı cevaplayan nesne.
        /// </summary>
        public MailAddress ReplyToMailAddress
        {
            get { return replyToMailAddress; }
            set { replyToMailAddress = value; }
        }

        /// <summary>
        /// Epostayı görecek kişiler.
        /// </summary>
        public List<MailAddress> ToMailAddresses
        {
            get { return toMailAddresses; }
            set { toMailAddresses = value; }
        }

        /// <summary>
        /// Epostayı sadece bize yollayacak kişiler.
        /// </summary>
        public List<MailAddress> BccMailAddresses
        {
            get { return bccMailAddresses; }
            set { bccMailAddresses = value; }
        }

        /// <summary>
        /// Epostanın yedeğini görecek kişiler.
        /// </summary>
        public List<MailAddress> CcMailAddresses
        {
            get { return ccMailAddresses; }
            set { ccMailAddresses = value; }
        }

        /// <summary>
        /// Epostayı yazı tipi, rengi vb. açıdan ne şekilde yollancağının bilgisini tutar.
        /// </summary>
        public AlternateViewCollection AlternateViews
        {
            get { return alternateViews; }
            set { alternateViews = value; }
        }

        /// <summary>
        /// Epostayı dosya ve resimlerini tutar.
        /// </summary>
        public LinkedResourceCollection LinkedSources
        {
            get { return linkedSources; }
            set { linkedSources = value; }
        }

        /// <summary>
        /// Epostayı dosya olarak eklenen bölgeleri.
        /// </summary>
        public AttachmentCollection Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        /// <summary>
        /// Epostayı kaç defa deneneceğinin bilgisini tutar.
        /// </summary>
        public int NumberOfTry
        {
            get { return numberOfTry; }
            set { numberOfTry = value; }
        }

        /// <summary>
        /// Epostayı konusunu tutar.
        /// </summary>
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        /// <summary>
        /// Epostayı içeriğini tutar.
        /// </summary>
        public string Body
        {
            get { return body; }
            set { body = value; }
        }

        /// <summary>
        /// Gövdenin HTML olup olmadığı.
        /// </summary>
        public bool IsBodyHtml
        {
            get { return isBodyHtml; }
            set { isBodyHtml = value; }
        }

        /// <summary>
        /// Epostayı önem derecesi.
        /// </summary>
        public MailPriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        /// <summary>
        /// The recipient lists are created here so callers can Add to them at once; if
        /// ToMailAddresses is later replaced with null, GetMailMesssage throws
        /// ArgumentNullException, while a null Bcc or Cc list fails with NullReferenceException in
        /// its loop.
        /// </summary>
        public MailMessageGenerator()
        {
            ToMailAddresses = new List<MailAddress>();
            BccMailAddresses = new List<MailAddress>();
            CcMailAddresses = new List<MailAddress>();

            NumberOfTry = 1;
            IsBodyHtml = true;

            Subject = string.Empty;
            Body = string.Empty;
        }

        public MailMessage GetMailMesssage()
        {
            // Only the sender and the To list itself are checked; an empty To list passes.
            if (FromMailAddress == null)
                throw new ArgumentNullException("FromMailAddress");

            if (ToMailAddresses == null)
                throw new ArgumentNullException("ToMailAddress");

            // Each call builds a new MailMessage, but the MailAddress, Attachment and
            // AlternateView objects are shared, so disposing one built message also disposes the
            // attachments and views the generator still holds.
            MailMessage msg = new MailMessage();

            msg.From = FromMailAddress;

            foreach (MailAddress email in ToMailAddresses)
                msg.To.Add(email);

            foreach (MailAddress email in BccMailAddresses)
                msg.Bcc.Add(email);

            foreach (MailAddress email in CcMailAddresses)
                msg.CC.Add(email);

            if (Attachments != null)
            {
                foreach (Attachment attachment in Attachments)
                    msg.Attachments.Add(attachment);
            }

            if (AlternateViews != null)
            {
                foreach (AlternateView view in AlternateViews)
                {
                    // Every linked resource is added to every alternate view: with two views and
                    // three resources, each view gets all three. Calling GetMailMesssage twice
                    // adds them again to the same view objects.
                    if (LinkedSources != null)
                    {
                        foreach (LinkedResource resource in LinkedSources)
                            view.LinkedResources.Add(resource);
                    }

                    msg.AlternateViews.Add(view);
                }
            }

            msg.Subject = Subject;
            msg.Body = Body;

            // Both encodings are fixed to UTF-8, so non-ASCII text such as Turkish letters
            // survives in both subject and body.
            msg.BodyEncoding = System.Text.Encoding.UTF8;
            msg.SubjectEncoding = System.Text.Encoding.UTF8;
            msg.IsBodyHtml = IsBodyHtml;
            msg.Priority = Priority;

            // When not set, no Reply-To header is added, so mail clients reply to the From
            // address.
            if (ReplyToMailAddress != null)
                msg.ReplyTo = ReplyToMailAddress;

            return msg;
        }
    }
}
