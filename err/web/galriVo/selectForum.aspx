<%@ Page language="c#" Codebehind="selectForum.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.selectForum" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>查看留言</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>查看留言</h3>
			<table>
				<tr><td>我的留言：</td><td><asp:Label id="ms" runat="server"></asp:Label></td></tr>
				<tr><td>物业答复：</td><td><asp:Label id="jg" runat="server"></asp:Label></td></tr>
				<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="返回我的留言"></asp:ImageButton>
					<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
