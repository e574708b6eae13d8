<%@ Page language="c#" Codebehind="reg.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.reg" %>
<%@ Register TagPrefix="uc1" TagName="tree" Src="../cd/tree.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>住户注册</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h2>物业报修系统</h2>
			<uc1:tree id="Tree1" runat="server"></uc1:tree>
			<div style="MARGIN-LEFT: 200px">
				<h3>住户注册</h3>
				<table>
					<tr><td>用户名：</td><td><asp:TextBox id="TextUid" runat="server" MaxLength="12"></asp:TextBox>（最多12个字）</td></tr>
					<tr><td>密码：</td><td><asp:TextBox id="TextPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td>确认密码：</td><td><asp:TextBox id="TextPwd2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
					<tr><td>性别：</td><td><asp:RadioButton id="RadioMan" runat="server" Text="男" GroupName="sex" Checked="True"></asp:RadioButton>
						<asp:RadioButton id="RadioWman" runat="server" Text="女" GroupName="sex"></asp:RadioButton></td></tr>
					<tr><td>电子邮箱：</td><td><asp:TextBox id="TextEmail" runat="server"></asp:TextBox></td></tr>
					<tr><td>真实姓名：</td><td><asp:TextBox id="TextName" runat="server"></asp:TextBox></td></tr>
					<tr><td>证件号码：</td><td><asp:TextBox id="TextNumder" runat="server"></asp:TextBox>（须已由物业登记）</td></tr>
					<tr><td>省份：</td><td><asp:DropDownList id="DropProvince" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
					<tr><td>城市：</td><td><asp:DropDownList id="DropCity" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
					<tr><td>社区：</td><td><asp:DropDownList id="DropSchool" runat="server"></asp:DropDownList></td></tr>
					<tr><td>宿舍：</td><td><asp:TextBox id="TextBox2" runat="server" Width="50px"></asp:TextBox>号楼
						<asp:TextBox id="TextBox3" runat="server" Width="50px"></asp:TextBox>室</td></tr>
					<tr><td colspan="2"><asp:Button id="ButReg" runat="server" Text="注册"></asp:Button>
						<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></td></tr>
				</table>
			</div>
		</form>
	</body>
</HTML>
