<%@ Page language="c#" Codebehind="BatchThanks.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.BatchThanks" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>批量导入住户</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<h3>批量导入住户</h3>
			<asp:Panel id="Panel1" runat="server">
				Excel 文件（.xls，工作表 Sheet1，列依次为：编号、姓名、社区、证件号码、房号、省份、城市、联系电话、性别、添加时间、户主）：<br>
				<input id="File1" type="file" runat="server">
				<asp:Button id="ButOk" runat="server" Text="预览"></asp:Button>
				<asp:Button id="ButAdd" runat="server" Text="导入" Visible="False"></asp:Button>
				<asp:Button id="ButtNoOk" runat="server" Text="返回"></asp:Button>
				<asp:Label id="LabErr" runat="server" ForeColor="Red"></asp:Label>
			</asp:Panel>
			<asp:DataGrid id="DataGrid1" runat="server" CellPadding="3" BorderWidth="1px"></asp:DataGrid>
		</form>
	</body>
</HTML>
