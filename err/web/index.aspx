<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.index" %>
<%@ Register TagPrefix="uc1" TagName="tree1" Src="tree1.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>物业报修系统</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree1 id="Tree11" runat="server"></uc1:tree1>
			<asp:Panel id="PanIndex" runat="server" style="MARGIN-LEFT: 200px">
				<asp:Label id="LabTime" runat="server"></asp:Label>
				<asp:Panel id="PnelIndex" runat="server">
					<h3>欢迎光临物业报修系统</h3>
					<p>住户在这里可以网上报修、查看报修的处理情况、给物业管理人员留言，还可以查看小区的新闻公告、周边的餐厅和公司。</p>
					<p>请在左边登录；还没有账号的住户请先注册（证件号码须已由物业登记）。不登录也可以查看报修情况、餐厅和公司。</p>
				</asp:Panel>
				<asp:Panel id="panAnnouce" runat="server">
					<h3>最新新闻</h3>
					<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%" ShowHeader="False">
						<Columns>
							<asp:BoundColumn DataField="id" Visible="False"></asp:BoundColumn>
							<asp:TemplateColumn>
								<ItemTemplate>
									[<asp:LinkButton id="LinkButton2" runat="server" CommandName="name" Text='<%# DataBinder.Eval(Container.DataItem,"type") %>'></asp:LinkButton>]
									<asp:LinkButton id="lbtnTitle" runat="server" CommandName="name" Text='<%# DataBinder.Eval(Container.DataItem,"title") %>'></asp:LinkButton>
								</ItemTemplate>
							</asp:TemplateColumn>
							<asp:BoundColumn DataField="addtime" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
						</Columns>
					</asp:DataGrid>
					<h3>最新报修</h3>
					<asp:DataGrid id="DataGrid2" runat="server" AutoGenerateColumns="False" Width="100%" ShowHeader="False">
						<Columns>
							<asp:BoundColumn DataField="id" Visible="False"></asp:BoundColumn>
							<asp:TemplateColumn>
								<ItemTemplate>
									<asp:LinkButton id="lbtnErr" runat="server" CommandName="err"></asp:LinkButton>
								</ItemTemplate>
							</asp:TemplateColumn>
							<asp:BoundColumn DataField="name"></asp:BoundColumn>
							<asp:BoundColumn DataField="addtime" DataFormatString="{0:yyyy-MM-dd HH:mm}"></asp:BoundColumn>
							<asp:BoundColumn DataField="Title" Visible="False"></asp:BoundColumn>
							<asp:BoundColumn DataField="FeedBack" Visible="False"></asp:BoundColumn>
						</Columns>
					</asp:DataGrid>
				</asp:Panel>
			</asp:Panel>
		</form>
	</body>
</HTML>
