<%@ Page language="c#" Codebehind="newsTextUpdate.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.newsTextUpdate" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改新闻</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改新闻：<asp:Label id="LabName" runat="server"></asp:Label></h3>
			<table>
				<tr><td>类别：</td><td><asp:DropDownList id="DropType" runat="server" DataTextField="type" DataValueField="id"></asp:DropDownList></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="TextTitle" runat="server" Width="400px"></asp:TextBox></td></tr>
				<tr><td valign="top">内容：</td><td><textarea name="content1" rows="12" cols="70"><%# Server.HtmlEncode(CC) %></textarea></td></tr>
				<tr><td colspan="2"><asp:Button id="ButUpdate" runat="server" Text="保存"></asp:Button>
					<asp:Button id="ButReturn" runat="server" Text="返回"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
