<%@ Page language="c#" Codebehind="WebForm2.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.WebForm2" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>WebForm2</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			QQ：<asp:TextBox id="txtQQ" runat="server"></asp:TextBox>
			<asp:RangeValidator id="RVQQ" runat="server" ControlToValidate="txtQQ" Type="Double" MinimumValue="10000" MaximumValue="9999999999" ErrorMessage="QQ号码不正确"></asp:RangeValidator>
			<asp:Button id="Button1" runat="server" Text="提交"></asp:Button>
		</form>
	</body>
</HTML>
