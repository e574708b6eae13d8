<%@ Page language="c#" Codebehind="news.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.news" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>新闻列表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3>新闻列表</h3>
				<asp:Label id="lblType" runat="server" Font-Bold="True"></asp:Label>
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%">
					<Columns>
						<asp:BoundColumn DataField="id" Visible="False"></asp:BoundColumn>
						<asp:BoundColumn DataField="type" Visible="False"></asp:BoundColumn>
						<asp:ButtonColumn DataTextField="title" HeaderText="标题" CommandName="name"></asp:ButtonColumn>
						<asp:BoundColumn DataField="addtime" HeaderText="发布时间" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
				<p><asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
