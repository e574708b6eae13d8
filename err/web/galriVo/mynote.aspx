<%@ Page language="c#" Codebehind="mynote.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.mynote" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>我的报修</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form2" method="post" runat="server">
			<h3>我的报修</h3>
			<asp:Panel id="Panel1" runat="server">
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%">
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
						<asp:TemplateColumn HeaderText="标题（点击修改）">
							<ItemTemplate><asp:HyperLink id="HyperErr" runat="server"></asp:HyperLink></ItemTemplate>
						</asp:TemplateColumn>
						<asp:BoundColumn DataField="addtime" HeaderText="报修时间"></asp:BoundColumn>
						<asp:BoundColumn DataField="key2" HeaderText="已处理"></asp:BoundColumn>
						<asp:BoundColumn DataField="key3" HeaderText="已回复"></asp:BoundColumn>
						<asp:BoundColumn DataField="Title" Visible="False"></asp:BoundColumn>
						<asp:BoundColumn DataField="FeedBack" Visible="False"></asp:BoundColumn>
						<asp:ButtonColumn Text="查看" CommandName="err" HeaderText="查看"></asp:ButtonColumn>
					</Columns>
				</asp:DataGrid>
				<asp:Label id="gongjr" runat="server"></asp:Label>
				<asp:Label id="yesu" runat="server"></asp:Label>
				<asp:LinkButton id="bong" runat="server">首页</asp:LinkButton>
				<asp:LinkButton id="sont" runat="server">上一页</asp:LinkButton>
				<asp:LinkButton id="xone" runat="server">下一页</asp:LinkButton>
				<asp:LinkButton id="zont" runat="server">尾页</asp:LinkButton>
			</asp:Panel>
			<asp:Panel id="Panel2" runat="server" Visible="False">你还没有报修记录。<a href="myrepair.aspx">我要报修</a></asp:Panel>
			<asp:LinkButton id="LinkButton1" runat="server">返回首页</asp:LinkButton>
		</form>
	</body>
</HTML>
