<%@ Page language="c#" Codebehind="ManagementForum.aspx.cs" AutoEventWireup="false" Inherits="err.ManagementForum" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>我的留言</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>我的留言</h3>
			<asp:Panel id="Panel1" runat="server">
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%">
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
						<asp:TemplateColumn HeaderText="留言（点击查看）">
							<ItemTemplate><asp:LinkButton id="LinkText" runat="server" CommandName="text" Text='<%# DataBinder.Eval(Container.DataItem, "Content") %>'></asp:LinkButton></ItemTemplate>
						</asp:TemplateColumn>
						<asp:BoundColumn DataField="AddTime" HeaderText="留言时间"></asp:BoundColumn>
						<asp:BoundColumn DataField="Answered" HeaderText="已答复"></asp:BoundColumn>
						<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="UpdateForum.aspx?id={0}" HeaderText="修改"></asp:HyperLinkColumn>
						<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除"></asp:ButtonColumn>
						<asp:BoundColumn DataField="Answer" HeaderText="物业答复"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
				<asp:Label id="myjr" runat="server"></asp:Label>
				<asp:Label id="gy" runat="server"></asp:Label>
				<asp:LinkButton id="LBtnFirst" runat="server">首页</asp:LinkButton>
				<asp:LinkButton id="xyy" runat="server">上一页</asp:LinkButton>
				<asp:LinkButton id="LinkButton1" runat="server">下一页</asp:LinkButton>
				<asp:LinkButton id="zhyy" runat="server">尾页</asp:LinkButton>
			</asp:Panel>
			<asp:Label id="Label1" runat="server" Visible="False">你还没有留言。</asp:Label>
			<a href="AddFroum.aspx">我要留言</a>
			<asp:LinkButton id="Linkbutton2" runat="server">返回首页</asp:LinkButton>
		</form>
	</body>
</HTML>
