<%@ Page language="c#" Codebehind="Communication.aspx.cs" AutoEventWireup="false" Inherits="err.Communication" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>公司</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3>公司</h3>
				<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" PageSize="10">
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:HyperLinkColumn DataTextField="Name" HeaderText="名称" DataNavigateUrlField="ID" DataNavigateUrlFormatString="company.aspx?id={0}"></asp:HyperLinkColumn>
						<asp:BoundColumn DataField="LinkMan" HeaderText="联系人"></asp:BoundColumn>
						<asp:BoundColumn DataField="Phone" HeaderText="电话"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
				<p><asp:Label id="lblPage" runat="server"></asp:Label>
					<asp:LinkButton id="LBtnFirst" runat="server">首页</asp:LinkButton>
					<asp:LinkButton id="lbtnPre" runat="server">上一页</asp:LinkButton>
					<asp:LinkButton id="lbtnNext" runat="server">下一页</asp:LinkButton>
					<asp:LinkButton id="lbtnLast" runat="server">尾页</asp:LinkButton></p>
				<p><asp:Label id="lblTitle" runat="server"></asp:Label>
					<asp:LinkButton id="LinkButton1" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
