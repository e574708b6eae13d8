<%@ Page language="c#" Codebehind="selectTime.cs" AutoEventWireup="false" Inherits="err.selectTime" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>selectTime</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Label id="LabDatTime" runat="server"></asp:Label>
		</form>
	</body>
</HTML>
