<%@ Page language="c#" Codebehind="leavewordManager.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.leavewordManager" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>报修回复管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>报修的回复</h3>
			<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" Width="100%" BorderWidth="1px" CellPadding="3">
				<PagerStyle Mode="NextPrev" PrevPageText="上一页" NextPageText="下一页"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="报修及其回复">
						<ItemTemplate>
							报修 <asp:HyperLink id="HyperErr" runat="server" NavigateUrl='<%# "err_search_arranges.aspx?id=" + DataBinder.Eval(Container.DataItem,"Err_ID") %>'><asp:Label id="Label1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Err_ID") %>'></asp:Label></asp:HyperLink>：
							<div><asp:Label id="Label5" runat="server"></asp:Label></div>
							<asp:DataGrid id="DataGrid2" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="2">
								<HeaderStyle BackColor="#e0ecf8"></HeaderStyle>
								<Columns>
									<asp:BoundColumn DataField="CommentID" HeaderText="编号"></asp:BoundColumn>
									<asp:TemplateColumn HeaderText="选择">
										<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server"></asp:CheckBox></ItemTemplate>
									</asp:TemplateColumn>
									<asp:BoundColumn DataField="Username" HeaderText="回复人"></asp:BoundColumn>
									<asp:BoundColumn DataField="Content" HeaderText="回复内容"></asp:BoundColumn>
									<asp:BoundColumn DataField="AddTime" HeaderText="时间"></asp:BoundColumn>
								</Columns>
							</asp:DataGrid>
							<asp:Button id="Button1" runat="server" Text="删除" CommandName="delete"></asp:Button>
						</ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
