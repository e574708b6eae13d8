<%@ Page language="c#" Codebehind="TownManagement.cs" AutoEventWireup="false" Inherits="err.renveRio.TownManagement" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>省份城市</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>省份城市</h3>
			<table>
				<tr valign="top">
					<td>省份：
						<asp:DataList id="DataList1" runat="server">
							<ItemTemplate>
								<asp:LinkButton id="LinkProvince" runat="server" CommandName="open" Text='<%# DataBinder.Eval(Container.DataItem,"addone") %>'></asp:LinkButton>
								<asp:Label id="LaId" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"id") %>'></asp:Label>
							</ItemTemplate>
						</asp:DataList>
						<asp:LinkButton id="LinkAdd" runat="server">添加省份</asp:LinkButton>
					</td>
					<td>
						<asp:Panel id="Panel1" runat="server" Visible="False">
							省份名称：<asp:TextBox id="TextUpdate" runat="server"></asp:TextBox>
							<asp:Label id="id" runat="server" Visible="False"></asp:Label>
							<asp:Button id="ButUpdate" runat="server" Text="修改"></asp:Button>
							<asp:Button id="ButDelete" runat="server" Text="删除"></asp:Button>
							<asp:Button id="ButOnOk" runat="server" Text="关闭"></asp:Button>
							<asp:Label id="Lblerr" runat="server" ForeColor="Red"></asp:Label>
						</asp:Panel>
						<asp:Panel id="Panel2" runat="server" Visible="False">
							新省份：<asp:TextBox id="TextAdd" runat="server"></asp:TextBox>
							<asp:Button id="BuAdd" runat="server" Text="添加"></asp:Button>
							<asp:Button id="ButNoOk1" runat="server" Text="取消"></asp:Button>
							<asp:Label id="Lblerr1" runat="server" ForeColor="Red"></asp:Label>
						</asp:Panel>
						<asp:Panel id="Panel3" runat="server" Visible="False">
							城市（点城市名修改或删除）：
							<asp:Label id="id2" runat="server" Visible="False"></asp:Label>
							<asp:DataList id="DataList2" runat="server">
								<ItemTemplate>
									<asp:LinkButton id="LinkProvince1" runat="server" CommandName="open" Text='<%# DataBinder.Eval(Container.DataItem,"addtwo") %>'></asp:LinkButton>
									<asp:Label id="LaId1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"id_addtwo") %>'></asp:Label>
								</ItemTemplate>
							</asp:DataList>
							新城市：<asp:TextBox id="TextADDC" runat="server"></asp:TextBox>
							<asp:Button id="ButAddC" runat="server" Text="添加城市"></asp:Button>
							<asp:Button id="Button1" runat="server" Text="关闭"></asp:Button>
							<asp:Label id="Laberr" runat="server" ForeColor="Red"></asp:Label>
						</asp:Panel>
					</td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
