/*
 * Holds the whole blog's state in memory as one object graph: comment, post, setting, tax and
 * tax-relation lists, plus a single user record. The parameterless constructor gives every member
 * a non-null value, so a fresh instance can be filled directly, as the creation routine does. XML
 * deserialization also rebuilds the type, and it needs that public parameterless constructor and
 * the public read-write properties.
 */
using System.Collections.Generic;
using ZalroLor.Core.BussinessLogic.Blog.Entities;

namespace ZalroLor.Core.BussinessLogic.Blog
{
    public class BlogData
    {
        private List<Comment> _Comments;

        /// <summary>
        /// Bütün yorumlar
        /// </summary>
        public List<Comment> Comments
        {
            get { return _Comments; }
            set { _Comments = value; }
        }
        

        private List<Post> _Posts;

        /// <summary>
        /// Bütün Postlar
        /// </summary>
        public List<Post> Posts
        {
            get { return _Posts; }
            set { _Posts = value; }
        }

        private List<Setting> _Settings;

        /// <summary>
        /// Bütün ayarlar
        /// </summary>
        public List<Setting> Settings
        {
            get { return _Settings; }
            set { _Settings = value; }
        }

        private List<Tax> _Taxs;

        public List<Tax> Taxs
        {
            get { return _Taxs; }
            set { _Taxs = value; }
        }
        
        private List<TaxRelation> _TaxRelations;

        public List<TaxRelation> TaxRelations
        {
            get { return _TaxRelations; }
            set { _TaxRelations = value; }
        }

        private User _Info;
        
        /// <summary>
        /// Kullanıcı bilgileri
        /// </summary>
        public User Info
        {
            get { return _Info; }
            set { _Info = value; }
        }
        


        /// <summary>
        /// Starts every list empty and Info as a blank user, so callers can call Add on a new
        /// instance without null checks.
        /// </summary>
        public BlogData()
        {
            Comments = new List<Comment>();
            Posts = new List<Post>();
            Settings = new List<Setting>();
            Taxs = new List<Tax>();
            TaxRelations = new List<TaxRelation>();
            Info = new User();
            
        }
    }
}
