<%@ Page language="c#" Codebehind="err_type.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.err_type" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>故障类型管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>故障类型管理</h3>
			<p><asp:LinkButton id="LinkAdd" runat="server">添加大类</asp:LinkButton>
				<asp:LinkButton id="Add" runat="server">添加小类</asp:LinkButton>
				<asp:Label id="err" runat="server" ForeColor="Red" Visible="False"></asp:Label></p>
			<table><tr><td valign="top">
				大类（点击查看小类）：
				<asp:DataList id="DataList1" runat="server">
					<ItemTemplate><asp:Label id="id" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"id") %>'></asp:Label>
						<asp:LinkButton id="LinkDCompetence" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"type") %>'></asp:LinkButton></ItemTemplate>
				</asp:DataList>
			</td><td valign="top">
				<asp:Panel id="Panel4" runat="server" Visible="False">
					新大类名称：<asp:TextBox id="Textadd" runat="server"></asp:TextBox>
					<asp:Button id="ButtaddBing" runat="server" Text="添加"></asp:Button>
					<asp:Button id="Btncancel3" runat="server" Text="取消"></asp:Button>
				</asp:Panel>
				<asp:Panel id="Panel3" runat="server" Visible="False">
					大类名称：<asp:TextBox id="TextBigClass" runat="server"></asp:TextBox>
					<asp:Label id="id1" runat="server"></asp:Label>
					<asp:Button id="ButtBigClass" runat="server" Text="修改"></asp:Button>
					<asp:Button id="ButtdeleteBig" runat="server" Text="删除"></asp:Button>
					<asp:Button id="ButtncancelBigClass" runat="server" Text="取消"></asp:Button>
				</asp:Panel>
				<asp:Panel id="Panel1" runat="server" Visible="False">
					小类（点击修改）：
					<asp:DataList id="DataList2" runat="server" RepeatDirection="Horizontal">
						<ItemTemplate><asp:Label id="id" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem,"id") %>'></asp:Label>
							<asp:LinkButton id="Small" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"type1") %>'></asp:LinkButton></ItemTemplate>
					</asp:DataList>
					<asp:Label id="pit" runat="server" Visible="False"></asp:Label>
					<asp:TextBox id="Laws" runat="server" Visible="False"></asp:TextBox>
					<asp:Button id="BuLaws" runat="server" Text="修改" Visible="False"></asp:Button>
					<asp:Button id="buDelete" runat="server" Text="删除" Visible="False"></asp:Button>
					<asp:Button id="Btncancel" runat="server" Text="取消" Visible="False"></asp:Button>
				</asp:Panel>
				<asp:Panel id="Panel2" runat="server" Visible="False">
					所属大类：<asp:DropDownList id="DropSmall" runat="server"></asp:DropDownList>
					新小类名称：<asp:TextBox id="TextCategory" runat="server"></asp:TextBox>
					<asp:Button id="buttadd" runat="server" Text="添加"></asp:Button>
					<asp:Button id="Butncancel2" runat="server" Text="取消"></asp:Button>
				</asp:Panel>
				<asp:Panel id="Panel5" runat="server"></asp:Panel>
			</td></tr></table>
		</form>
	</body>
</HTML>
