<%@ Page language="c#" Codebehind="leaveword.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.leaveword" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>回复报修</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>回复报修</h3>
			<table>
				<tr><td>回复内容：</td><td><textarea name="content1" rows="8" cols="60"></textarea></td></tr>
				<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="提交回复"></asp:Button>
					<asp:Button id="Button2" runat="server" Text="返回"></asp:Button>
					<asp:LinkButton id="Linkbutton2" runat="server">返回首页</asp:LinkButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
