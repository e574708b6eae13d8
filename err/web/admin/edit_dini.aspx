<%@ Page language="c#" Codebehind="edit_dini.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.edit_Diniroom" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改餐厅</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改餐厅</h3>
			<table>
				<tr><td>名称：</td><td><asp:TextBox id="txtTitle" runat="server" Width="300px"></asp:TextBox>
					<asp:RequiredFieldValidator id="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="请填写名称"></asp:RequiredFieldValidator></td></tr>
				<tr><td valign="top">介绍：</td><td><textarea name="content1" rows="10" cols="60"><%# Server.HtmlEncode(CC) %></textarea></td></tr>
				<tr><td>联系人：</td><td><asp:TextBox id="txtLinkMan" runat="server"></asp:TextBox></td></tr>
				<tr><td>职务：</td><td><asp:TextBox id="txtJob" runat="server"></asp:TextBox></td></tr>
				<tr><td>电话：</td><td><asp:TextBox id="txtPhone" runat="server"></asp:TextBox></td></tr>
				<tr><td>手机：</td><td><asp:TextBox id="txtMobile" runat="server" MaxLength="13"></asp:TextBox></td></tr>
				<tr><td>QQ：</td><td><asp:TextBox id="txtQQ" runat="server"></asp:TextBox>
					<asp:RangeValidator id="RVQQ" runat="server" ControlToValidate="txtQQ" Type="Double" MinimumValue="10000" MaximumValue="9999999999" ErrorMessage="QQ号码不正确"></asp:RangeValidator></td></tr>
				<tr><td>电子邮件：</td><td><asp:TextBox id="txtEmail" runat="server"></asp:TextBox>
					<asp:RegularExpressionValidator id="revEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确"></asp:RegularExpressionValidator></td></tr>
				<tr><td colspan="2"><asp:Button id="btnEdit" runat="server" Text="保存"></asp:Button>
					<asp:Button id="btnReturn" runat="server" Text="返回" CausesValidation="False"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
