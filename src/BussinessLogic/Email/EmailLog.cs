/*
 * Serializable record of one email send: target address, message text, when it was logged, a retry
 * count and a sent flag, all plain fields without checks.
 */
using System;

using ZalroLor.Core.Helpers;

namespace ZalroLor.Core.BussinessLogic.Email
{
    /// <summary>
    /// The attribute lets runtime serializers persist the private fields, so renaming or retyping a
    /// field changes the stored form.
    /// </summary>
    [Serializable]
    public class EmailLog
    {
        private string transactionId;
        private DateTime dateLogged;
        /// <summary>
        /// Starts at 0; nothing in this class bounds or increments it.
        /// </summary>
        private int retries;

        private string emailAddress;
        private bool isSended;
        private string message;

        public string TransactionID
        {
            get { return transactionId; }
            set { transactionId = value; }
        }

        public DateTime DateLogged
        {
            get { return dateLogged; }
            set { dateLogged = value; }
        }

        public int Retries
        {
            get { return retries; }
            set { retries = value; }
        }

        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }

        public bool IsSended
        {
            get { return isSended; }
            set { isSended = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
