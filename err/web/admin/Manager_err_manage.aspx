<%@ Page language="c#" Codebehind="Manager_err_manage.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.Manager_err_manage" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>报修管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>所有报修记录</h3>
			<p>关键字：<asp:TextBox id="TextSelect" runat="server"></asp:TextBox>
				<asp:Button id="ButSelect" runat="server" Text="查询"></asp:Button>
				<asp:Button id="Button1" runat="server" Text="刷新"></asp:Button>
				筛选：<asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True">
					<asp:ListItem Value="0">--请选择--</asp:ListItem>
					<asp:ListItem Value="1">已处理</asp:ListItem>
					<asp:ListItem Value="2">未处理</asp:ListItem>
					<asp:ListItem Value="3">已回复</asp:ListItem>
					<asp:ListItem Value="4">未回复</asp:ListItem>
				</asp:DropDownList>
				<asp:Button id="ButAddTime" runat="server" Text="按报修时间排列"></asp:Button>
				<asp:Button id="ButDorm" runat="server" Text="按宿舍排列"></asp:Button></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%" BorderWidth="1px" CellPadding="3">
				<HeaderStyle BackColor="#e0ecf8" Font-Bold="True"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="选择">
						<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server"></asp:CheckBox></ItemTemplate>
					</asp:TemplateColumn>
					<asp:TemplateColumn HeaderText="编号">
						<ItemTemplate><asp:Label id="id" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"id") %>'></asp:Label></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="name" HeaderText="报修人"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="标题">
						<ItemTemplate><asp:HyperLink id="HyperTitle" runat="server" NavigateUrl='<%# "err_search_arranges.aspx?id=" + DataBinder.Eval(Container.DataItem,"id") %>'><asp:Label id="Label2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Title") %>'></asp:Label></asp:HyperLink></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="addtime" HeaderText="报修时间"></asp:BoundColumn>
					<asp:BoundColumn DataField="FeedBack" HeaderText="最新回复"></asp:BoundColumn>
					<asp:HyperLinkColumn Text="处理" HeaderText="处理" DataNavigateUrlField="id" DataNavigateUrlFormatString="err_search_arranges.aspx?id={0}"></asp:HyperLinkColumn>
					<asp:HyperLinkColumn Text="维修记录" HeaderText="报修人记录" Target="_blank" DataNavigateUrlField="name" DataNavigateUrlFormatString="err_print2.aspx?name={0}a"></asp:HyperLinkColumn>
					<asp:BoundColumn DataField="key2" HeaderText="已处理"></asp:BoundColumn>
					<asp:BoundColumn DataField="key3" HeaderText="已回复"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<asp:Panel id="Panel2" runat="server">
				<asp:Label id="gongjr" runat="server"></asp:Label>&nbsp;<asp:Label id="yesu" runat="server"></asp:Label>
				<asp:LinkButton id="bong" runat="server">首页</asp:LinkButton>
				<asp:LinkButton id="sont" runat="server">上一页</asp:LinkButton>
				<asp:LinkButton id="xone" runat="server">下一页</asp:LinkButton>
				<asp:LinkButton id="zont" runat="server">尾页</asp:LinkButton>
			</asp:Panel>
			<asp:Panel id="Panel3" runat="server" Visible="False">
				<asp:Label id="Label5" runat="server"></asp:Label>&nbsp;<asp:Label id="Label4" runat="server"></asp:Label>
				<asp:LinkButton id="LinkBong" runat="server">首页</asp:LinkButton>
				<asp:LinkButton id="LinkButton2" runat="server">上一页</asp:LinkButton>
				<asp:LinkButton id="LinkButton1" runat="server">下一页</asp:LinkButton>
				<asp:LinkButton id="LinkZont" runat="server">尾页</asp:LinkButton>
				<asp:Button id="Button20" runat="server" Text="删除选中的报修"></asp:Button>
			</asp:Panel>
			<p><asp:Button id="ButDelete" runat="server" Text="删除选中的报修"></asp:Button></p>
		</form>
	</body>
</HTML>
