<%@ Page language="c#" Codebehind="FroumReply.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.FroumReply" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>回复留言</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>回复留言 <asp:Label id="LabeID" runat="server"></asp:Label></h3>
			<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label>
			<table>
				<tr><td>留言人：</td><td><asp:TextBox id="TextName" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td valign="top">留言内容：</td><td><asp:TextBox id="TextFroum" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td valign="top">回复：</td><td><asp:TextBox id="TextReply" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox>
					<asp:TextBox id="TextBox1" runat="server" Visible="False"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:Button id="ButOk" runat="server" Text="回复"></asp:Button>
					<asp:Button id="ButReturn" runat="server" Text="返回"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
