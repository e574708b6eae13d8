<%@ Page language="c#" Codebehind="ManagerManagement.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.ManagerManagement" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>管理员管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>管理员管理</h3>
			<asp:Button id="ButAdd" runat="server" Text="添加管理员"></asp:Button>
			<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1px">
				<HeaderStyle Font-Bold="True" BackColor="#c8dbed"></HeaderStyle>
				<Columns>
					<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="username" HeaderText="用户名"></asp:BoundColumn>
					<asp:BoundColumn DataField="truename" HeaderText="真实姓名"></asp:BoundColumn>
					<asp:BoundColumn DataField="adminClass" HeaderText="身份"></asp:BoundColumn>
					<asp:BoundColumn DataField="schoolname" HeaderText="社区"></asp:BoundColumn>
					<asp:BoundColumn DataField="addtime" HeaderText="添加时间"></asp:BoundColumn>
					<asp:ButtonColumn Text="修改" CommandName="update" HeaderText="修改"></asp:ButtonColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate>
							<asp:LinkButton id="LinkDelete" runat="server" CommandName="Delete" OnClientClick="return confirm('你确定删除吗？')">删除</asp:LinkButton>
						</ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
			<asp:Panel id="Panel1" runat="server" Visible="False">
				<asp:Label id="LabId" runat="server" Visible="False"></asp:Label>
				<table>
					<tr><td>用户名：</td><td><asp:Label id="LabName" runat="server"></asp:Label></td></tr>
					<tr><td>真实姓名：</td><td><asp:TextBox id="TextTrueName" runat="server"></asp:TextBox></td></tr>
					<tr><td>管理的社区：</td><td><asp:DropDownList id="DropSchool" runat="server"></asp:DropDownList></td></tr>
					<tr><td>菜单权限：</td><td><asp:CheckBoxList id="CheckPower" runat="server" RepeatColumns="4">
					<asp:ListItem Value="1">故障类别</asp:ListItem>
					<asp:ListItem Value="2">报修管理</asp:ListItem>
					<asp:ListItem Value="3">回复管理</asp:ListItem>
					<asp:ListItem Value="4">留言管理</asp:ListItem>
					<asp:ListItem Value="5">报修统计</asp:ListItem>
					<asp:ListItem Value="6">新闻管理</asp:ListItem>
					<asp:ListItem Value="7">添加住户</asp:ListItem>
					<asp:ListItem Value="8">住户管理</asp:ListItem>
					<asp:ListItem Value="9">批量导入住户</asp:ListItem>
					<asp:ListItem Value="10">餐厅管理</asp:ListItem>
					<asp:ListItem Value="11">企业管理</asp:ListItem>
					</asp:CheckBoxList></td></tr>
					<tr><td colspan="2"><asp:Button id="ButUpdate" runat="server" Text="保存修改"></asp:Button>
						<asp:Button id="ButNoOk" runat="server" Text="关闭"></asp:Button></td></tr>
					<tr><td>新密码：</td><td><asp:TextBox id="TextPwd" runat="server" TextMode="Password"></asp:TextBox>
						<asp:Button id="ButPwd" runat="server" Text="修改密码"></asp:Button></td></tr>
				</table>
			</asp:Panel>
		</form>
	</body>
</HTML>
