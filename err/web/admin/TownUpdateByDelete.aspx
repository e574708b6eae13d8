<%@ Page language="c#" Codebehind="TownUpdateByDelete.cs" AutoEventWireup="false" Inherits="err.renveRio.TownUpdateByDelete" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改城市</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改城市</h3>
			<asp:Label id="LabID" runat="server" Visible="False"></asp:Label>
			<asp:Label id="ShenId" runat="server" Visible="False"></asp:Label>
			城市名称：<asp:TextBox id="TextTown" runat="server"></asp:TextBox>
			<asp:Button id="ButUpdate" runat="server" Text="修改"></asp:Button>
			<asp:Button id="ButDelete" runat="server" Text="删除"></asp:Button>
			<asp:Button id="ButNoOk" runat="server" Text="返回"></asp:Button>
			<asp:Label id="LabErr" runat="server" Visible="False" ForeColor="Red">这个城市名称已经存在了</asp:Label>
		</form>
	</body>
</HTML>
