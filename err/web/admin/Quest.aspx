<%@ Page language="c#" Codebehind="Quest.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.Quest" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>后台菜单</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Panel id="Panel1" runat="server">
				身份：<asp:Label id="LabCompetence" runat="server"></asp:Label>
				用户：<asp:Label id="LabUser" runat="server"></asp:Label>
			</asp:Panel>
			<asp:Button id="Button1" runat="server" Text="报修"></asp:Button>
			<asp:Panel id="Panel2" runat="server">
				<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="err_type.aspx">故障类别</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink2" runat="server">报修管理</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink3" runat="server" NavigateUrl="leavewordManager.aspx">回复管理</asp:HyperLink>
			</asp:Panel>
			<asp:Button id="Button2" runat="server" Text="信息"></asp:Button>
			<asp:Panel id="Panel3" runat="server">
				<asp:HyperLink id="HyperLink4" runat="server" NavigateUrl="FroumManagement.aspx">留言管理</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink5" runat="server" NavigateUrl="err_print.aspx">报修统计</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink6" runat="server">新闻管理</asp:HyperLink>
			</asp:Panel>
			<asp:Button id="Button3" runat="server" Text="住户与服务"></asp:Button>
			<asp:Panel id="Panel4" runat="server">
				<asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="UserAdd.aspx">添加住户</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink8" runat="server">住户管理</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink9" runat="server" NavigateUrl="BatchThanks.aspx">批量导入住户</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink10" runat="server" NavigateUrl="Diniroom_Manage.aspx">餐厅管理</asp:HyperLink>
			</asp:Panel>
			<asp:Button id="Button4" runat="server" Text="其他"></asp:Button>
			<asp:Panel id="Panel5" runat="server">
				<a href="Company_Manage.aspx">企业管理</a><br>
				<a href="help.aspx">使用帮助</a>
			</asp:Panel>
			<asp:Button id="Button5" runat="server" Text="系统管理"></asp:Button>
			<asp:Panel id="Panel6" runat="server">
				<asp:HyperLink id="HyperLink11" runat="server" NavigateUrl="AddSchool.aspx">社区管理</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink14" runat="server" NavigateUrl="TownManagement.aspx">省份城市</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink12" runat="server" NavigateUrl="ManagerAdd.aspx">添加管理员</asp:HyperLink><br>
				<asp:HyperLink id="HyperLink13" runat="server" NavigateUrl="ManagerManagement.aspx">管理员管理</asp:HyperLink>
			</asp:Panel>
			<asp:LinkButton id="LinkButton1" runat="server">退出系统</asp:LinkButton>
		</form>
	</body>
</HTML>
