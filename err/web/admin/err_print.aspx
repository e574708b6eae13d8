<%@ Page language="c#" Codebehind="err_print.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.err_print" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>人员维修统计表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>人员维修统计表</h3>
			<p>宿舍：<asp:TextBox id="TextSelect" runat="server"></asp:TextBox>
				<asp:Button id="ButSelect" runat="server" Text="查询"></asp:Button>
				<asp:Button id="ButS" runat="server" Text="显示全部"></asp:Button></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%" BorderWidth="1px" CellPadding="3">
				<HeaderStyle BackColor="#e0ecf8" Font-Bold="True"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="bravenor_schoolname" HeaderText="社区"></asp:BoundColumn>
					<asp:BoundColumn DataField="dorm" HeaderText="宿舍"></asp:BoundColumn>
					<asp:BoundColumn DataField="name" HeaderText="报修人"></asp:BoundColumn>
					<asp:BoundColumn DataField="c" HeaderText="报修次数"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="打印">
						<ItemTemplate><asp:HyperLink id="HyperLink1" runat="server">打印</asp:HyperLink></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
			<asp:LinkButton id="LinkHome" runat="server">首页</asp:LinkButton>
			<asp:LinkButton id="LinkPrevious" runat="server">上一页</asp:LinkButton>
			<asp:LinkButton id="LinkNext" runat="server">下一页</asp:LinkButton>
			<asp:LinkButton id="LinkLastPage" runat="server">尾页</asp:LinkButton>
		</form>
	</body>
</HTML>
