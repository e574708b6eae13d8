<%@ Control Language="c#" AutoEventWireup="false" Codebehind="tree1.ascx.cs" Inherits="err.cd.tree1" %>
<div style="WIDTH: 180px; FLOAT: left">
	<p><asp:Image id="Image1" runat="server" Visible="False"></asp:Image>
		<asp:Label id="LabName" runat="server" Font-Bold="True">用户中心</asp:Label></p>
	<asp:Panel id="PanLogin" runat="server">
		用户名：<asp:TextBox id="txtUserName" runat="server" Width="100px"></asp:TextBox><br>
		密&nbsp;&nbsp;码：<asp:TextBox id="txtPwd" runat="server" Width="100px" TextMode="Password"></asp:TextBox><br>
		<asp:Button id="btnLogin" runat="server" Text="登录"></asp:Button>
		<asp:Button id="btnReset" runat="server" Text="重置"></asp:Button>
		<asp:HyperLink id="HyperLink2" runat="server" NavigateUrl="galriVo/reg.aspx">注册</asp:HyperLink>
	</asp:Panel>
	<asp:Panel id="PanErr" runat="server">
		<asp:Label id="Label4" runat="server">欢迎您：</asp:Label><asp:Label id="Label2" runat="server" ForeColor="Red"></asp:Label>
		<asp:LinkButton id="LinkNOoK" runat="server">退出</asp:LinkButton>
	</asp:Panel>
	<p><asp:Image id="Image2" runat="server" Visible="False"></asp:Image>
		<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx">首页</asp:HyperLink></p>
	<p><asp:Image id="Image3" runat="server" Visible="False"></asp:Image><b>报修查询</b><br>
		<asp:HyperLink id="HyperSelectBao" runat="server">所有报修</asp:HyperLink><br>
		<asp:HyperLink id="HyperSelectKey1" runat="server">有回复的报修</asp:HyperLink><br>
		<asp:HyperLink id="HyperSelectKey2" runat="server">已处理的报修</asp:HyperLink><br>
		<asp:HyperLink id="HyperSelectKey3" runat="server">未处理的报修</asp:HyperLink></p>
	<p><asp:Image id="Image4" runat="server" Visible="False"></asp:Image><b>生活服务</b><br>
		<a href="galriVo/announce.aspx">餐厅</a>&nbsp;<a href="galriVo/Communication.aspx">公司</a></p>
	<asp:Panel id="Panel1" runat="server">
		<p><asp:Image id="Image5" runat="server" Visible="False"></asp:Image><b>我的报修</b><br>
			<asp:HyperLink id="HyperMyBao" runat="server" NavigateUrl="galriVo/myrepair.aspx">我要报修</asp:HyperLink><br>
			<asp:HyperLink id="HyperBaoRecord" runat="server" NavigateUrl="galriVo/mynote.aspx">报修记录</asp:HyperLink></p>
		<p><asp:Image id="Image6" runat="server" Visible="False"></asp:Image><b>给物业留言</b><br>
			<asp:HyperLink id="HyperADD" runat="server" NavigateUrl="galriVo/AddFroum.aspx">发表留言</asp:HyperLink><br>
			<asp:HyperLink id="HyperSelect" runat="server" NavigateUrl="galriVo/ManagementForum.aspx">我的留言</asp:HyperLink></p>
		<p><asp:Image id="Image7" runat="server" Visible="False"></asp:Image><b>个人资料</b><br>
			<asp:HyperLink id="HyperLink7" runat="server" NavigateUrl="galriVo/updatePwd.aspx">修改密码</asp:HyperLink><br>
			<asp:HyperLink id="HyperLink8" runat="server" NavigateUrl="galriVo/updatereg.aspx">修改资料</asp:HyperLink></p>
	</asp:Panel>
	<asp:Panel id="Panel2" runat="server">
		<p><asp:Image id="Image8" runat="server" Visible="False"></asp:Image>
			<asp:Label id="Label3" runat="server" Font-Bold="True">新闻公告</asp:Label></p>
	</asp:Panel>
	<asp:DataList id="DataList2" runat="server">
		<ItemTemplate>
			<asp:Label id="Label1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"id") %>'></asp:Label>
			<asp:HyperLink id="HyperLink3" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"type") %>'></asp:HyperLink>
		</ItemTemplate>
	</asp:DataList>
	<asp:DataList id="DataList1" runat="server"></asp:DataList>
	<asp:Image id="Image9" runat="server" Visible="False"></asp:Image>
</div>
