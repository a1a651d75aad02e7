<%@ Application Language="C#" Inherits="ZalroLor.Core.DalberioApp" %>
