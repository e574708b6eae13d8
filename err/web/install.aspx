<%@ Page language="c#" Codebehind="install.cs" AutoEventWireup="false" Inherits="err.install" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>物业报修系统安装</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Label id="lblAnnounce" runat="server" Visible="False">安装结果：</asp:Label><br>
			<asp:Label id="lblInstall1" runat="server" Visible="False"></asp:Label><br>
			<asp:Label id="lblDelInstall" runat="server" Visible="False"></asp:Label><br>
			<asp:Label id="lblWarrant" runat="server" Visible="False"></asp:Label><br>
			<asp:Label id="lblLogin" runat="server" Visible="False"></asp:Label><br>
			<asp:HyperLink id="HLRestart" runat="server" Visible="False">进入站点</asp:HyperLink>
			<asp:HyperLink id="HLReturn" runat="server" Visible="False" NavigateUrl="install.html">返回重新安装</asp:HyperLink>
			<asp:Button id="btnDel" runat="server" Visible="False" Text="删除安装文件"></asp:Button>
		</form>
	</body>
</HTML>
