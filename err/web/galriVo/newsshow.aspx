<%@ Page language="c#" Codebehind="newsshow.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.newsshow" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>新闻内容</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3>新闻内容</h3>
				<p>[<asp:Label id="lblType" runat="server"></asp:Label>]
					<asp:Label id="lblTitle" runat="server" Font-Bold="True"></asp:Label></p>
				<p>发布人：<asp:Label id="lblAddman" runat="server"></asp:Label>
					&nbsp;发布时间：<asp:Label id="lblAddtime" runat="server"></asp:Label></p>
				<div><asp:Label id="lblContent" runat="server"></asp:Label></div>
				<p><asp:HyperLink id="HyperLink1" runat="server">返回新闻列表</asp:HyperLink>
					<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
