<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>后台菜单</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Panel id="Panel1" runat="server">
				<asp:Image id="Image1" runat="server"></asp:Image><br>
				身份：<asp:Label id="LabCompetence" runat="server"></asp:Label><br>
				用户：<asp:Label id="LabUser" runat="server"></asp:Label><br>
				<asp:LinkButton id="LinkButton1" runat="server">退出系统</asp:LinkButton>
			</asp:Panel>
			<table>
				<tr><td><asp:Image id="Image5" runat="server"></asp:Image><b>报修</b></td></tr>
				<tr><td><asp:Image id="Image2" runat="server"></asp:Image><asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="err_type.aspx" Target="main">故障类别</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image3" runat="server"></asp:Image><asp:HyperLink id="HyperLink2" runat="server" Target="main">报修管理</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image4" runat="server"></asp:Image><asp:HyperLink id="HyperLink3" runat="server" NavigateUrl="leavewordManager.aspx" Target="main">回复管理</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image9" runat="server"></asp:Image><b>信息</b></td></tr>
				<tr><td><asp:Image id="Image8" runat="server"></asp:Image><asp:HyperLink id="HyperLink4" runat="server" NavigateUrl="FroumManagement.aspx" Target="main">留言管理</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image7" runat="server"></asp:Image><asp:HyperLink id="HyperLink5" runat="server" NavigateUrl="err_print.aspx" Target="main">报修统计</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image6" runat="server"></asp:Image><asp:HyperLink id="HyperLink6" runat="server" Target="main">新闻管理</asp:HyperLink></td></tr>
				<tr><td><b>住户与服务</b></td></tr>
				<tr><td><asp:Image id="Image12" runat="server"></asp:Image><asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="UserAdd.aspx" Target="main">添加住户</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image11" runat="server"></asp:Image><asp:HyperLink id="HyperLink8" runat="server" Target="main">住户管理</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image10" runat="server"></asp:Image><asp:HyperLink id="HyperLink9" runat="server" NavigateUrl="BatchThanks.aspx" Target="main">批量导入住户</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image13" runat="server"></asp:Image><asp:HyperLink id="HyperLink10" runat="server" NavigateUrl="Diniroom_Manage.aspx" Target="main">餐厅管理</asp:HyperLink></td></tr>
				<tr><td><asp:Image id="Image20" runat="server"></asp:Image><asp:HyperLink id="Hyperlink15" runat="server" NavigateUrl="Company_Manage.aspx" Target="main">企业管理</asp:HyperLink></td></tr>
			</table>
			<table id="Table14" runat="server">
				<tr><td><asp:Image id="Image14" runat="server"></asp:Image><asp:Label id="Label1" runat="server" Font-Bold="True">系统管理</asp:Label></td></tr>
			</table>
			<asp:Panel id="Panel2" runat="server">
				<asp:Image id="Image18" runat="server"></asp:Image><asp:HyperLink id="HyperLink11" runat="server" NavigateUrl="AddSchool.aspx" Target="main">社区管理</asp:HyperLink><br>
				<asp:Image id="Image19" runat="server"></asp:Image><asp:HyperLink id="HyperLink14" runat="server" NavigateUrl="TownManagement.aspx" Target="main">省份城市</asp:HyperLink><br>
				<asp:Image id="Image16" runat="server"></asp:Image><asp:HyperLink id="HyperLink12" runat="server" NavigateUrl="ManagerAdd.aspx" Target="main">添加管理员</asp:HyperLink><br>
				<asp:Image id="Image17" runat="server"></asp:Image><asp:HyperLink id="HyperLink13" runat="server" NavigateUrl="ManagerManagement.aspx" Target="main">管理员管理</asp:HyperLink>
			</asp:Panel>
			<table id="Table9" runat="server">
				<tr><td><asp:Image id="Image15" runat="server"></asp:Image><asp:Label id="Label2" runat="server" Font-Bold="True">其他</asp:Label></td></tr>
			</table>
			<asp:Panel id="Panel3" runat="server">
				<asp:Image id="Image22" runat="server"></asp:Image><asp:HyperLink id="Hyperlink16" runat="server" NavigateUrl="AddSection.aspx" Target="main">片区管理</asp:HyperLink><br>
				<asp:Image id="Image23" runat="server"></asp:Image><asp:HyperLink id="Hyperlink17" runat="server" NavigateUrl="help.aspx" Target="main">使用帮助</asp:HyperLink><br>
				<asp:Image id="Image24" runat="server"></asp:Image><asp:HyperLink id="Hyperlink18" runat="server" NavigateUrl="../index.aspx" Target="_top">网站首页</asp:HyperLink>
			</asp:Panel>
		</form>
	</body>
</HTML>
