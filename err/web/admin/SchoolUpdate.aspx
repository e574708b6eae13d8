<%@ Page language="c#" Codebehind="SchoolUpdate.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.SchoolUpdate" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改社区</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改社区</h3>
			<asp:Label id="Label1" runat="server" Visible="False"></asp:Label>
			<asp:Label id="Label2" runat="server" Visible="False"></asp:Label>
			<table>
				<tr><td>省份：</td><td><asp:DropDownList id="DDLProvince" runat="server" AutoPostBack="True"></asp:DropDownList>
					城市：<asp:DropDownList id="DDLCity" runat="server"></asp:DropDownList></td></tr>
				<tr><td>社区名称：</td><td><asp:TextBox id="TextUpdateName" runat="server" Enabled="False"></asp:TextBox>
					<asp:Button id="ButUpdateSehool" runat="server" Text="修改社区名称"></asp:Button>
					<asp:Label id="LaErr" runat="server" Visible="False" ForeColor="Red"></asp:Label></td></tr>
				<tr><td>备注：</td><td><asp:TextBox id="TextUpdateText" runat="server" Width="300px"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:Button id="ButUpdate" runat="server" Text="保存"></asp:Button>
					<asp:Button id="ButNoOk" runat="server" Text="返回"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
