<%@ Page language="c#" Codebehind="BackSystem.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.BackSystem" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Frameset//EN" >
<HTML>
	<HEAD>
		<title>物业报修后台管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<frameset cols="190,*" frameborder="1">
		<frame name="menu" src="WebForm1.aspx" scrolling="auto">
		<frame name="main" src="help.aspx">
	</frameset>
</HTML>
