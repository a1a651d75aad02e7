/*
 * Builds the first blog store for a new installation and writes it to disk. Create makes a fresh
 * data object and stores the user name with the password encrypted under a newly generated
 * 16-character key. It seeds one welcome post with one comment tied to it and records the key as a
 * setting, followed by the caller's defaults. It then installs the result as the application's
 * data and saves it.
 */
using System;
using System.Collections.Generic;
using ZalroLor.Core.BussinessLogic.Blog.Entities;
using ZalroLor.Core.Helpers;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core.BussinessLogic.Blog
{
    public class BlogManager
    {
        /// <summary>
        /// Blog veritabanı ilk oluşturma
        /// </summary>
        public static void Create(string userName, string password, List<Setting> defaultSettings)
        {
            BlogData data = new BlogData();
            // The same key is kept below as the EncryptionKey setting, so it is stored in the same
            // data as the encrypted password.
            string key = RandomHelper.GeneratePassword(16);

            data.Info.Username = userName;
            data.Info.Password = EncryptionHelper.Encrypt(key, password);

            // Kept in a variable so that the sample comment's PostID points at the welcome post.
            Guid postID = Guid.NewGuid();
            data.Posts.Add(new Post() { PostID = postID, ParentPostID = Guid.Empty, 
                PostDate = DateTime.Now, 
                PostDateGMT = DateTime.UtcNow, 
                Slug = "welcome",
                Status = PostStatus.Published,
                Summary = "Welcome summary",
                Type = PostType.Post,
                Title = "Welcome to the blog",
                Content = "Welcome text goes here" });

            data.Comments.Add(new Comment() { 
                CommentID = Guid.NewGuid(), 
                PostID = postID, 
                Author = "Author name",
                AuthorComment = "Comment goes here!",
                AuthorEmail = "author@blog.example",
                AuthorIP = "127.0.0.1",
                AuthorUrl = "http://mysite.com",
                CommentDate = DateTime.Now,
                CommentDateGMT = DateTime.UtcNow,
                Type = CommentType.UserComment
            });

            data.Settings.Add(new Setting() { Name = "EncryptionKey", Value = key, Description = "Encryption key is using for password and file encryption" });
            // Defaults are appended after the key. If a default were also named EncryptionKey, it
            // would come second, and name lookups that take the first match, such as List.Find in
            // the setting reader, would still return the generated key. A null list makes AddRange
            // throw.
            data.Settings.AddRange(defaultSettings);

            DalberioApp.Db = data;
            DalberioApp.Save();

        }
    }
}
