<%@ Page language="c#" Codebehind="UserAdd.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.UserAdd" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>添加住户</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>添加住户</h3>
			<table>
				<tr><td>姓名：</td><td><asp:TextBox id="TextName" runat="server"></asp:TextBox></td></tr>
				<tr><td>性别：</td><td><asp:RadioButton id="RadioMan" runat="server" GroupName="sex" Text="男"></asp:RadioButton>
					<asp:RadioButton id="RadioWman" runat="server" GroupName="sex" Text="女"></asp:RadioButton></td></tr>
				<tr><td>房号：</td><td><asp:TextBox id="TextDorm1" runat="server" Width="60px"></asp:TextBox> 幢
					<asp:TextBox id="TextDorm2" runat="server" Width="60px"></asp:TextBox> 室</td></tr>
				<tr><td>省份：</td><td><asp:DropDownList id="DropAdd1" runat="server" AutoPostBack="True"></asp:DropDownList>
					城市：<asp:DropDownList id="DropAdd2" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
				<tr><td>社区：</td><td><asp:DropDownList id="DropSchoolname" runat="server"></asp:DropDownList></td></tr>
				<tr><td>证件号码：</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
				<tr><td>户主：</td><td><asp:TextBox id="TexTmaster" runat="server"></asp:TextBox></td></tr>
				<tr><td>联系电话：</td><td><asp:TextBox id="TextContact" runat="server"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:Button id="Btnadd" runat="server" Text="添加"></asp:Button>
					<asp:Button id="ButNoAdd" runat="server" Text="清空"></asp:Button>
					<asp:LinkButton id="LinkBatchAdd" runat="server">批量导入住户</asp:LinkButton>
					<asp:Label id="LaErr" runat="server" ForeColor="Red"></asp:Label></td></tr>
			</table>
		</form>
	</body>
</HTML>
