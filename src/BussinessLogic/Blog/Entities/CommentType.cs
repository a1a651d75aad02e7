/*
 * Lists the kinds of comment a post can receive, stored in one byte.
 */
using System;

namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    [Flags]
    public enum CommentType : byte
    {
        UserComment,
        PingBack,
        TrackBack
    }
}
