<%@ Page language="c#" Codebehind="err_print2.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.err_print2" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>个人维修记录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Panel id="PanPrint" runat="server">
				<h3>个人维修记录</h3>
				<p>社区：<asp:Label id="LaShool" runat="server"></asp:Label>&nbsp;
					宿舍：<asp:Label id="LabDorn" runat="server"></asp:Label>&nbsp;
					报修次数：<asp:Label id="LabZong" runat="server"></asp:Label>&nbsp;
					打印时间：<asp:Label id="LabeTime" runat="server"></asp:Label></p>
				<asp:DataGrid id="DataGrid2" runat="server" AutoGenerateColumns="False" Width="100%" BorderWidth="1px" CellPadding="3">
					<HeaderStyle Font-Bold="True"></HeaderStyle>
					<Columns>
						<asp:BoundColumn DataField="Title" HeaderText="标题"></asp:BoundColumn>
						<asp:BoundColumn DataField="err" HeaderText="故障类型"></asp:BoundColumn>
						<asp:BoundColumn DataField="addtime" HeaderText="报修时间"></asp:BoundColumn>
						<asp:BoundColumn DataField="key2" HeaderText="已处理"></asp:BoundColumn>
						<asp:BoundColumn DataField="key3" HeaderText="已回复"></asp:BoundColumn>
						<asp:BoundColumn DataField="booking" HeaderText="预约时间"></asp:BoundColumn>
					</Columns>
				</asp:DataGrid>
			</asp:Panel>
			<p>导出为：<asp:DropDownList id="ddlSelect" runat="server">
					<asp:ListItem Value="doc">MS Word (DOC)</asp:ListItem>
					<asp:ListItem Value="xls">MS Excel (XLS)</asp:ListItem>
				</asp:DropDownList>
				<asp:Button id="btnPrintExcel" runat="server" Text="导出"></asp:Button>
				<input type="button" value="打印" onclick="window.print()"></p>
		</form>
	</body>
</HTML>
