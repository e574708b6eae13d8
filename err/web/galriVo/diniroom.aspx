<%@ Page language="c#" Codebehind="diniroom.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.diniroom" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>餐厅介绍</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3><asp:Label id="lblName" runat="server"></asp:Label></h3>
				<table border="1" cellspacing="0" cellpadding="3">
					<tr><td>介绍</td><td><asp:Label id="lblDeatail" runat="server"></asp:Label></td></tr>
					<tr><td>联系人</td><td><asp:Label id="lblLinkMan" runat="server"></asp:Label></td></tr>
					<tr><td>职务</td><td><asp:Label id="lblJob" runat="server"></asp:Label></td></tr>
					<tr><td>电话</td><td><asp:Label id="lblPhone" runat="server"></asp:Label></td></tr>
					<tr><td>手机</td><td><asp:Label id="lblMobile" runat="server"></asp:Label></td></tr>
					<tr><td>QQ</td><td><asp:Label id="lblQQ" runat="server"></asp:Label></td></tr>
					<tr><td>E-mail</td><td><asp:Label id="lblEmail" runat="server"></asp:Label></td></tr>
					<tr><td>加入时间</td><td><asp:Label id="lblAddTime" runat="server"></asp:Label></td></tr>
				</table>
				<p><asp:Button id="btnReturn" runat="server" Text="返回餐厅列表"></asp:Button>
					<asp:LinkButton id="LinkButton1" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
