<%@ Page language="c#" Codebehind="Diniroom_Manage.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.Diniroom_Manage" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>餐厅管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>餐厅管理</h3>
			<p>名称：<asp:TextBox id="TextSelect" runat="server"></asp:TextBox>
				<asp:Button id="ButSelect" runat="server" Text="查询"></asp:Button>
				<asp:Button id="btnAdd" runat="server" Text="新增餐厅"></asp:Button>
				<asp:Button id="btnDel" runat="server" Text="删除选中的餐厅"></asp:Button></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%" BorderWidth="1px" CellPadding="3">
				<HeaderStyle BackColor="#e0ecf8" Font-Bold="True"></HeaderStyle>
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="选择">
						<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server"></asp:CheckBox><asp:Label id="id" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"ID") %>'></asp:Label></ItemTemplate>
					</asp:TemplateColumn>
					<asp:HyperLinkColumn HeaderText="名称" DataTextField="Name" DataNavigateUrlField="ID" DataNavigateUrlFormatString="edit_dini.aspx?id={0}"></asp:HyperLinkColumn>
					<asp:BoundColumn DataField="LinkMan" HeaderText="联系人"></asp:BoundColumn>
					<asp:BoundColumn DataField="Phone" HeaderText="电话"></asp:BoundColumn>
					<asp:BoundColumn DataField="AddTime" HeaderText="添加时间"></asp:BoundColumn>
					<asp:HyperLinkColumn Text="修改" HeaderText="修改" DataNavigateUrlField="ID" DataNavigateUrlFormatString="edit_dini.aspx?id={0}"></asp:HyperLinkColumn>
				</Columns>
			</asp:DataGrid>
			<asp:Label id="lblPage" runat="server"></asp:Label>
			<asp:LinkButton id="LBtnFirst" runat="server">首页</asp:LinkButton>
			<asp:LinkButton id="lbtnPre" runat="server">上一页</asp:LinkButton>
			<asp:LinkButton id="lbtnNext" runat="server">下一页</asp:LinkButton>
			<asp:LinkButton id="lbtnLast" runat="server">尾页</asp:LinkButton>
		</form>
	</body>
</HTML>
