/*
 * Plain data holder for one reader comment: each property reads and writes its own private field
 * with no checks, so validation and the link to a post are left to whoever fills it.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    public class Comment
    {
        /// <summary>
        /// Both Guid fields start as Guid.Empty until assigned, and the string fields start as
        /// null.
        /// </summary>
        private Guid id;
        /// <summary>
        /// Holds the PostID of the post this comment belongs to; nothing here checks that such a
        /// post exists.
        /// </summary>
        private Guid postId;
        private string author;
        private string authorEmail;
        private string authorUrl;
        private string authorComment;
        private string authorIP;
        private CommentType type;
        /// <summary>
        /// The local and GMT dates are separate fields set independently, so callers must fill both
        /// and keep them describing the same moment.
        /// </summary>
        private DateTime commentDate;
        private DateTime commentDateGMT;

        public Guid CommentID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Yazı Kimliği
        /// </summary>
        public Guid PostID
        {
            get { return postId; }
            set { postId = value; }
        }

        /// <summary>
        /// Yorum yapan kişinin adı-Zorunlu
        /// </summary>
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// Yorum yapan kişinin epostası-Zorunlu
        /// </summary>
        public string AuthorEmail
        {
            get { return authorEmail; }
            set { authorEmail = value; }
        }

        /// <summary>
        /// Yorum yapan kişinin sitesi-Opsiyonel
        /// </summary>
        public string AuthorUrl
        {
            get { return authorUrl; }
            set { authorUrl = value; }
        }

        /// <summary>
        /// Yorum
        /// </summary>
        public string AuthorComment
        {
            get { return authorComment; }
            set { authorComment = value; }
        }

        /// <summary>
        /// Yorum yapan kişinin IP numarası
        /// </summary>
        public string AuthorIP
        {
            get { return authorIP; }
            set { authorIP = value; }
        }

        public CommentType Type
        {
            get { return type; }
            set { type = value; }
        }

        public DateTime CommentDate
        {
            get { return commentDate; }
            set { commentDate = value; }
        }

        public DateTime CommentDateGMT
        {
            get { return commentDateGMT; }
            set { commentDateGMT = value; }
        }
    }
}
