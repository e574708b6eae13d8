<%@ Application Codebehind="Global.asax.cs" Inherits="err.Global" %>
