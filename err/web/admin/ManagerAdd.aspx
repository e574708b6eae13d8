<%@ Page language="c#" Codebehind="ManagerAdd.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.ManagerAdd" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>添加管理员</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>添加管理员</h3>
			<table>
				<tr><td>用户名：</td><td><asp:TextBox id="TextUserName" runat="server" MaxLength="12"></asp:TextBox></td></tr>
				<tr><td>密码：</td><td><asp:TextBox id="TextPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
				<tr><td>真实姓名：</td><td><asp:TextBox id="TextTrueName" runat="server"></asp:TextBox></td></tr>
				<tr><td>身份：</td><td><asp:DropDownList id="DropClass" runat="server">
					<asp:ListItem>物业经理</asp:ListItem>
					<asp:ListItem>管理员</asp:ListItem>
				</asp:DropDownList></td></tr>
				<tr><td>管理的社区：</td><td><asp:DropDownList id="DropSchool" runat="server"></asp:DropDownList></td></tr>
				<tr><td>菜单权限：</td><td><asp:CheckBoxList id="CheckPower" runat="server" RepeatColumns="4">
					<asp:ListItem Selected="True" Value="1">故障类别</asp:ListItem>
					<asp:ListItem Selected="True" Value="2">报修管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="3">回复管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="4">留言管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="5">报修统计</asp:ListItem>
					<asp:ListItem Selected="True" Value="6">新闻管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="7">添加住户</asp:ListItem>
					<asp:ListItem Selected="True" Value="8">住户管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="9">批量导入住户</asp:ListItem>
					<asp:ListItem Selected="True" Value="10">餐厅管理</asp:ListItem>
					<asp:ListItem Selected="True" Value="11">企业管理</asp:ListItem>
				</asp:CheckBoxList></td></tr>
				<tr><td colspan="2"><asp:Button id="ButAdd" runat="server" Text="添加"></asp:Button>
					<asp:Button id="ButBack" runat="server" Text="管理员管理"></asp:Button>
					<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label></td></tr>
			</table>
		</form>
	</body>
</HTML>
