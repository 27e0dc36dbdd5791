<%@ WebService Language="C#" Class="ZallaTec" %>
