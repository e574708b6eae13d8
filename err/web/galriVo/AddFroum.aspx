<%@ Page language="c#" Codebehind="AddFroum.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.AddFroum" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>给物业留言</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="form1" method="post" runat="server">
			<h3>给物业留言</h3>
			<table>
				<tr><td>姓&nbsp;&nbsp;名：</td><td><asp:Label id="zname" runat="server"></asp:Label></td></tr>
				<tr><td>小&nbsp;&nbsp;区：</td><td><asp:Label id="shoolp" runat="server"></asp:Label></td></tr>
				<tr><td>邮&nbsp;&nbsp;箱：</td><td><asp:Label id="shsx" runat="server"></asp:Label></td></tr>
				<tr><td>宿&nbsp;&nbsp;舍：</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
				<tr><td>地&nbsp;&nbsp;址：</td><td><asp:Label id="Address" runat="server"></asp:Label></td></tr>
				<tr><td>本小区物业：</td><td>
					<asp:DataList id="DataList1" runat="server" RepeatDirection="Horizontal">
						<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "truename") %></ItemTemplate>
					</asp:DataList></td></tr>
				<tr><td>留言内容：</td><td><asp:TextBox id="Other" runat="server" TextMode="MultiLine" Rows="8" Columns="60"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="提交留言"></asp:ImageButton>
					<a href="ManagementForum.aspx">我的留言</a>
					<asp:LinkButton id="LinkButton1" runat="server">返回首页</asp:LinkButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
