<%@ Page language="c#" Codebehind="AddSection.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.AddSection" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>片区管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>片区管理</h3>
			社区：<asp:DropDownList id="DropSchool" runat="server"></asp:DropDownList>
			片区名称：<asp:TextBox id="TextSubjects" runat="server"></asp:TextBox>
			<asp:Button id="ButAdd" runat="server" Text="添加片区"></asp:Button>
			<asp:Button id="ButBack" runat="server" Text="返回社区管理"></asp:Button>
			<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1px">
				<HeaderStyle Font-Bold="True" BackColor="#c8dbed"></HeaderStyle>
				<Columns>
					<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="School" HeaderText="社区"></asp:BoundColumn>
					<asp:BoundColumn DataField="Subjects" HeaderText="片区"></asp:BoundColumn>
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
