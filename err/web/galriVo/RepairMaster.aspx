<%@ Page language="c#" Codebehind="repair_master.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.RepairMaster" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>报修查询</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3><asp:Label id="Label1" runat="server"></asp:Label></h3>
				<asp:Panel id="Panel1" runat="server">
					<asp:Label id="gy" runat="server"></asp:Label>&nbsp;
					<asp:Label id="myjr" runat="server"></asp:Label>&nbsp;
					<asp:LinkButton id="dyy" runat="server">首页</asp:LinkButton>
				</asp:Panel>
				<asp:DataGrid id="zdgbao" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" PageSize="10">
					<PagerStyle Visible="False"></PagerStyle>
					<Columns>
						<asp:BoundColumn DataField="id" Visible="False"></asp:BoundColumn>
						<asp:TemplateColumn HeaderText="标题 / 最新回复">
							<ItemTemplate>
								<asp:LinkButton id="LinkErr" runat="server" CommandName="err"></asp:LinkButton>
							</ItemTemplate>
						</asp:TemplateColumn>
						<asp:BoundColumn DataField="name" HeaderText="报修人"></asp:BoundColumn>
						<asp:BoundColumn DataField="addtime" HeaderText="报修时间" DataFormatString="{0:yyyy-MM-dd HH:mm}"></asp:BoundColumn>
						<asp:BoundColumn DataField="Title" Visible="False"></asp:BoundColumn>
						<asp:BoundColumn DataField="FeedBack" Visible="False"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
				<asp:Panel id="Panel2" runat="server">
					<asp:LinkButton id="LBtnFirst" runat="server">第一页</asp:LinkButton>
					<asp:LinkButton id="LinkButton1" runat="server">上一页</asp:LinkButton>
					<asp:LinkButton id="xyy" runat="server">下一页</asp:LinkButton>
					<asp:LinkButton id="zhyy" runat="server">最后一页</asp:LinkButton>
				</asp:Panel>
				<asp:Panel id="Panel3" runat="server">暂无报修记录。</asp:Panel>
				<p><asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></p>
			</div>
		</form>
	</body>
</HTML>
