<%@ Page language="c#" Codebehind="updatereg.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.UpdateReg" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改个人信息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改个人信息</h3>
			<table>
				<tr><td>用户名：</td><td><asp:TextBox id="TextUid" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>省&nbsp;&nbsp;份：</td><td><asp:DropDownList id="DropProvince" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
				<tr><td>城&nbsp;&nbsp;市：</td><td><asp:DropDownList id="DropCity" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
				<tr><td>小&nbsp;&nbsp;区：</td><td><asp:DropDownList id="DropSchool" runat="server"></asp:DropDownList></td></tr>
				<tr><td>编&nbsp;&nbsp;号：</td><td><asp:TextBox id="TextNumder" runat="server"></asp:TextBox>
					<asp:Button id="ButAcquisition" runat="server" Text="获取"></asp:Button></td></tr>
				<tr><td>姓&nbsp;&nbsp;名：</td><td><asp:TextBox id="TextName" runat="server"></asp:TextBox></td></tr>
				<tr><td>宿&nbsp;&nbsp;舍：</td><td><asp:TextBox id="TextBox2" runat="server" Width="60px"></asp:TextBox>号楼
					<asp:TextBox id="TextBox3" runat="server" Width="60px"></asp:TextBox>室</td></tr>
				<tr><td colspan="2"><asp:Button id="ButUpdate" runat="server" Text="修改"></asp:Button>
					<asp:Button id="Button2" runat="server" Text="取消"></asp:Button>
					<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
