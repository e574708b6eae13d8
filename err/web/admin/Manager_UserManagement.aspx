<%@ Page language="c#" Codebehind="Manager_UserManagement.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.Manager_UserManagement" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>住户管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>住户管理</h3>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" CellPadding="3" BorderWidth="1px">
				<HeaderStyle Font-Bold="True" BackColor="#c8dbed"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_truename" HeaderText="姓名"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_schoolname" HeaderText="社区"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_schoolid" HeaderText="证件号码"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_dorm" HeaderText="房号"></asp:BoundColumn>
					<asp:BoundColumn DataField="sex" HeaderText="性别"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_add1" HeaderText="省份"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_add2" HeaderText="城市"></asp:BoundColumn>
					<asp:BoundColumn DataField="bravenor_contact" HeaderText="联系电话"></asp:BoundColumn>
					<asp:BoundColumn DataField="master" HeaderText="户主"></asp:BoundColumn>
					<asp:ButtonColumn Text="修改" CommandName="update" HeaderText="修改"></asp:ButtonColumn>
					<asp:TemplateColumn HeaderText="删除">
						<ItemTemplate>
							<asp:LinkButton id="LinkDelete" runat="server" CommandName="Delete" OnClientClick="return confirm('你确定删除吗？')">删除</asp:LinkButton>
						</ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
