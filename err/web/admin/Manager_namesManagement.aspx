<%@ Page language="c#" Codebehind="Manager_namesManagement.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.Manager_namesManagement" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>新闻管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>新闻管理</h3>
			<asp:Panel id="Panel1" runat="server">
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%" BorderWidth="1px" CellPadding="3">
					<HeaderStyle BackColor="#e0ecf8" Font-Bold="True"></HeaderStyle>
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
						<asp:TemplateColumn HeaderText="选择">
							<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server"></asp:CheckBox></ItemTemplate>
						</asp:TemplateColumn>
						<asp:BoundColumn DataField="type" HeaderText="类别"></asp:BoundColumn>
						<asp:BoundColumn DataField="addtime" HeaderText="发布时间"></asp:BoundColumn>
						<asp:BoundColumn DataField="title" HeaderText="标题"></asp:BoundColumn>
						<asp:ButtonColumn Text="修改" HeaderText="修改" CommandName="update"></asp:ButtonColumn>
						<asp:ButtonColumn Text="删除" HeaderText="删除" CommandName="Delete"></asp:ButtonColumn>
					</Columns>
				</asp:DataGrid>
			</asp:Panel>
			<asp:Panel id="Panel2" runat="server">
				<asp:CheckBox id="CheckBox2" runat="server" AutoPostBack="True" Text="全选"></asp:CheckBox>
				<asp:Button id="ButDelete" runat="server" Text="删除选中的新闻"></asp:Button>
				共<asp:Label id="LabTotal" runat="server"></asp:Label>条&nbsp;<asp:Label id="LabTotalPage" runat="server"></asp:Label>
				<asp:LinkButton id="LinkFirst" runat="server">首页</asp:LinkButton>
				<asp:LinkButton id="LinkPrevious" runat="server">上一页</asp:LinkButton>
				<asp:LinkButton id="LinkNext" runat="server">下一页</asp:LinkButton>
				<asp:LinkButton id="LinkFinally" runat="server">尾页</asp:LinkButton>
			</asp:Panel>
		</form>
	</body>
</HTML>
