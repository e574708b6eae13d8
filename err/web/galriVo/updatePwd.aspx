<%@ Page language="c#" Codebehind="updatePwd.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.UpdatePwd" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改密码</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Panel id="Panel3" runat="server">
				<h3>修改密码</h3>
				<table>
					<tr><td><asp:Label id="Pwd" runat="server">原始密码：</asp:Label></td><td><asp:TextBox id="TextPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td><asp:Label id="Label1" runat="server">新密码：</asp:Label></td><td><asp:TextBox id="TextNewsPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td><asp:Label id="Label2" runat="server">确认新密码：</asp:Label></td><td><asp:TextBox id="TextNewPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td colspan="2"><asp:Button id="ButOK" runat="server" Text="修改密码"></asp:Button>
						<asp:Label id="err" runat="server" ForeColor="Red" Visible="False"></asp:Label></td></tr>
				</table>
			</asp:Panel>
			<asp:Panel id="Panel1" runat="server" EnableViewState="False">
				<h3>修改宿舍</h3>
				<table>
					<tr><td>用户名：</td><td><asp:TextBox id="TextBoxUser" runat="server"></asp:TextBox></td></tr>
					<tr><td>密&nbsp;&nbsp;码：</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td>新宿舍：</td><td><asp:TextBox id="TextBox3" runat="server" Width="60px"></asp:TextBox>号楼
						<asp:TextBox id="TextBox4" runat="server" Width="60px"></asp:TextBox>室
						<asp:Label id="Label3" runat="server"></asp:Label></td></tr>
					<tr><td colspan="2"><asp:Button id="Button1OK" runat="server" Text="修改宿舍"></asp:Button>
						<asp:Button id="Button2ONOK" runat="server" Text="取消"></asp:Button></td></tr>
				</table>
			</asp:Panel>
			<asp:Panel id="Panel2" runat="server" EnableViewState="False" Visible="False">
				<asp:LinkButton id="LinkUpdateGetDorm" runat="server">修改宿舍</asp:LinkButton>
			</asp:Panel>
			<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton>
		</form>
	</body>
</HTML>
