<%@ Page language="c#" Codebehind="eimg.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.eimg" %>
