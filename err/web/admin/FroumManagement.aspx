<%@ Page language="c#" Codebehind="FroumManagement.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.FroumManagement" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>留言管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>住户留言</h3>
			<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%" BorderWidth="1px" CellPadding="3">
				<HeaderStyle BackColor="#e0ecf8" Font-Bold="True"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="TureName" HeaderText="留言人"></asp:BoundColumn>
					<asp:BoundColumn DataField="School" HeaderText="社区"></asp:BoundColumn>
					<asp:BoundColumn DataField="SchoolID" HeaderText="宿舍"></asp:BoundColumn>
					<asp:BoundColumn DataField="AddTime" HeaderText="留言时间"></asp:BoundColumn>
					<asp:BoundColumn DataField="Answered" HeaderText="已回复"></asp:BoundColumn>
					<asp:ButtonColumn Text="回复" HeaderText="回复" CommandName="oprater"></asp:ButtonColumn>
					<asp:ButtonColumn Text="删除" HeaderText="删除" CommandName="Delete"></asp:ButtonColumn>
					<asp:BoundColumn DataField="Subject" HeaderText="分区" Visible="False"></asp:BoundColumn>
					<asp:HyperLinkColumn Text="报修记录" HeaderText="报修记录" Target="_blank" DataNavigateUrlField="TureName" DataNavigateUrlFormatString="err_print2.aspx?name={0}a"></asp:HyperLinkColumn>
					<asp:BoundColumn DataField="Content" HeaderText="留言内容"></asp:BoundColumn>
					<asp:BoundColumn DataField="Answer" HeaderText="回复内容"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<asp:LinkButton id="Dont" runat="server">首页</asp:LinkButton>
			<asp:LinkButton id="Sone" runat="server">上一页</asp:LinkButton>
			<asp:LinkButton id="Xone" runat="server">下一页</asp:LinkButton>
			<asp:LinkButton id="Zone" runat="server">尾页</asp:LinkButton>
		</form>
	</body>
</HTML>
