<%@ Page language="c#" Codebehind="err_search_arranges.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.err_search_arranges" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>处理报修</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>处理报修</h3>
			<table>
				<tr><td>报修人：</td><td><asp:TextBox id="TextName" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="txtTitle" runat="server" ReadOnly="True" Width="400px"></asp:TextBox></td></tr>
				<tr><td>预约时间：</td><td><asp:Label id="booking" runat="server"></asp:Label></td></tr>
				<tr><td valign="top">故障类型：</td><td>
					<asp:DataList id="DataList1" runat="server">
						<ItemTemplate><asp:Label id="Label1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"type") %>'></asp:Label>：
							<asp:CheckBoxList id="CheckBoxList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:CheckBoxList></ItemTemplate>
					</asp:DataList></td></tr>
				<tr><td valign="top">报修内容：</td><td><textarea name="content1" rows="8" cols="60"><%# Server.HtmlEncode(CC) %></textarea></td></tr>
				<tr><td>是否处理：</td><td><asp:RadioButton id="key2" runat="server" GroupName="key" Text="已处理"></asp:RadioButton>
					<asp:RadioButton id="key2B" runat="server" GroupName="key" Text="未处理"></asp:RadioButton></td></tr>
				<tr><td valign="top">回复：</td><td><asp:TextBox id="TextKey3" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:Button id="Butupdate" runat="server" Text="保存"></asp:Button>
					<asp:Button id="delete" runat="server" Text="删除这条报修"></asp:Button>
					<asp:Button id="Quest" runat="server" Text="返回"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
