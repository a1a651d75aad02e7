<%@ Page Language="C#" Inherits="ZalroLor.Core.Web.Controls.BasePage" Title="Home" %>
<%@ Import Namespace="ZalroLor.Core" %>
<%@ Import Namespace="ZalroLor.Core.BussinessLogic.Blog.Entities" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <% foreach (Post post in DalberioApp.Db.Posts.FindAll(item => item.Status == PostStatus.Published)) { %>
        <h2><%: post.Title %></h2>
        <div><%= post.Content %></div>
    <% } %>
</asp:Content>
