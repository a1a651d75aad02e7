/*
 * Plain data holder for a blog entry: each property maps one-to-one onto a private field with no
 * validation, so rules such as slug format, status changes or date consistency must be enforced by
 * whoever fills or reads it.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    /// <summary>
    /// Dalberio Yazı sınıfı
    /// </summary>
    public class Post
    {
        private Guid id;
        /// <summary>
        /// Refers to another post's PostID; an unset value stays Guid.Empty.
        /// </summary>
        private Guid parentId;
        private string title;
        private string summary;
        private string content;
        /// <summary>
        /// Stored exactly as assigned; StringHelper.ToSEFString can produce a hyphenated form, but
        /// nothing in this class calls it.
        /// </summary>
        private string slug;
        /// <summary>
        /// Kept as the raw string assigned; this class neither transforms nor checks it.
        /// </summary>
        private string password;
        private PostStatus status;
        private PostType type;
        /// <summary>
        /// Four timestamps cover creation and last change, each in local time and GMT, all assigned
        /// independently with no check that the pairs agree.
        /// </summary>
        private DateTime postDate;
        private DateTime postDateGMT;
        private DateTime postModified;
        private DateTime postModifiedGMT;

        /// <summary>
        /// Yazı Kimliği
        /// </summary>
        public Guid PostID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Üst Yazının Kimliği
        /// </summary>
        public Guid ParentPostID
        {
            get { return parentId; }
            set { parentId = value; }
        }

        /// <summary>
        /// Yazı Başlığı
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Yazı Özeti
        /// </summary>
        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        /// <summary>
        /// Yazı İçeriği
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public string Slug
        {
            get { return slug; }
            set { slug = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public PostStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public PostType Type
        {
            get { return type; }
            set { type = value; }
        }

        public DateTime PostDate
        {
            get { return postDate; }
            set { postDate = value; }
        }

        public DateTime PostDateGMT
        {
            get { return postDateGMT; }
            set { postDateGMT = value; }
        }

        public DateTime PostModified
        {
            get { return postModified; }
            set { postModified = value; }
        }

        public DateTime PostModifiedGMT
        {
            get { return postModifiedGMT; }
            set { postModifiedGMT = value; }
        }
    }
}
