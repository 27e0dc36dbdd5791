<%@ Page Language="C#" Inherits="Admin_SignOut" %>
