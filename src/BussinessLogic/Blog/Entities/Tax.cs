/*
 * Category record whose ParentTaxID points at another Tax's TaxID, so categories can form a tree;
 * no field carries validation.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    /// <summary>
    /// Dalberio Kategori sınıfı
    /// </summary>
    public class Tax
    {
        private Guid id;
        /// <summary>
        /// Stays Guid.Empty until assigned; nothing here stops a category from naming itself or
        /// forming a loop as its parent.
        /// </summary>
        private Guid parentId;
        private string title;
        private string slug;

        /// <summary>
        /// Kategori Kimliği
        /// </summary>
        public Guid TaxID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Üst Kategorinin Kimliği
        /// </summary>
        public Guid ParentTaxID
        {
            get { return parentId; }
            set { parentId = value; }
        }

        /// <summary>
        /// Başlık(Ad)
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Slug
        {
            get { return slug; }
            set { slug = value; }
        }
    }
}
