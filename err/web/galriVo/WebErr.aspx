<%@ Page language="c#" Codebehind="WebErr.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.WebErr" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>出错信息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>出错信息</h3>
			<p>对不起，操作没有完成，请稍后再试。</p>
			<asp:LinkButton id="LinkButton1" runat="server">返回首页</asp:LinkButton>
		</form>
	</body>
</HTML>
