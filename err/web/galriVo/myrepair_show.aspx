<%@ Page language="c#" Codebehind="myrepair_show.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.myrepair_show" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>报修详情</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3>报修详情</h3>
				<table border="1" cellspacing="0" cellpadding="3" width="100%">
					<tr><td width="100">标题</td><td><asp:Label id="lblTitle" runat="server" Font-Bold="True"></asp:Label></td></tr>
					<tr><td>报修人</td><td><asp:Label id="lblName" runat="server"></asp:Label></td></tr>
					<tr><td>宿舍</td><td><asp:Label id="lblDorm" runat="server"></asp:Label></td></tr>
					<tr><td>故障类别</td><td><asp:Label id="lblErr" runat="server"></asp:Label></td></tr>
					<tr><td>预约时间</td><td><asp:Label id="lblBooking" runat="server"></asp:Label></td></tr>
					<tr><td>报修时间</td><td><asp:Label id="lblAddTime" runat="server"></asp:Label></td></tr>
					<tr><td>已处理</td><td><asp:Label id="lblKey2" runat="server"></asp:Label></td></tr>
					<tr><td>故障描述</td><td><asp:Label id="lblOther" runat="server"></asp:Label></td></tr>
					<tr><td>物业答复</td><td><asp:Label id="lblAnswer" runat="server"></asp:Label></td></tr>
				</table>
				<h4>回复</h4>
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%">
					<Columns>
						<asp:BoundColumn DataField="Username" HeaderText="回复人"></asp:BoundColumn>
						<asp:BoundColumn DataField="Content" HeaderText="内容"></asp:BoundColumn>
						<asp:BoundColumn DataField="AddTime" HeaderText="时间"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
				<p><asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="leaveword.aspx">我要回复</asp:HyperLink>
					<asp:LinkButton id="LinkButton1" runat="server">返回</asp:LinkButton>
					<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
