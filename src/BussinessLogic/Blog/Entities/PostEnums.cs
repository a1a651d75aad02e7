/*
 * Byte-sized enums for a post's publication state and for what kind of entry it is.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    [Flags]
    public enum PostStatus : byte
    {
        Published,
        UnPublished,
        Deleted,
        WaitingPostDateForPublishing
    }

    [Flags]
    public enum PostType : byte
    {
        Post,
        Page,
        OnlyContent
    }
}
