<%@ Page language="c#" Codebehind="Man_Log.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.Man_Log" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>后台管理登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Image id="Image2" runat="server" AlternateText="物业报修后台管理"></asp:Image>
			<table>
				<tr><td>用户名：</td><td><asp:TextBox id="uidText" runat="server"></asp:TextBox></td></tr>
				<tr><td>密&nbsp;&nbsp;码：</td><td><asp:TextBox id="pwdText" runat="server" TextMode="Password"></asp:TextBox></td></tr>
				<tr><td>验证码：</td><td><asp:TextBox id="iemg" runat="server" Width="60px"></asp:TextBox>
					<asp:Image id="Image1" runat="server" ImageUrl="eimg.aspx"></asp:Image></td></tr>
				<tr><td colspan="2"><asp:Button id="BuLog" runat="server" Text="登录"></asp:Button>
					<asp:Button id="BuRemoval" runat="server" Text="重置"></asp:Button>
					<asp:LinkButton id="LinHome" runat="server">返回首页</asp:LinkButton>
					<input id="Text1" type="text" runat="server" style="DISPLAY: none"></td></tr>
			</table>
		</form>
	</body>
</HTML>
