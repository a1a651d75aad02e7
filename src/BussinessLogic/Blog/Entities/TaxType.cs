/*
 * Tells tag entries apart from category entries, stored in one byte.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    [Flags]
    public enum TaxType : byte
    {
        Tag,
        Category
    }
}
