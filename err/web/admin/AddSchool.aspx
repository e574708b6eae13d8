<%@ Page language="c#" Codebehind="AddSchool.aspx.cs" AutoEventWireup="false" Inherits="err.renveRio.AddSchool" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>社区管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>社区管理</h3>
			<table>
				<tr><td>省份：</td><td><asp:DropDownList id="DDLProvince" runat="server" AutoPostBack="True"></asp:DropDownList>
					城市：<asp:DropDownList id="DDLCity" runat="server"></asp:DropDownList></td></tr>
				<tr><td><asp:Label id="LabName" runat="server">社区名称：</asp:Label></td><td><asp:TextBox id="TextAdd" runat="server"></asp:TextBox></td></tr>
				<tr><td><asp:Label id="LabRemarks" runat="server">备注：</asp:Label></td><td><asp:TextBox id="TextBox1" runat="server" Width="300px"></asp:TextBox></td></tr>
				<tr><td colspan="2"><asp:Button id="ButAdd" runat="server" Text="添加社区"></asp:Button>
					<asp:LinkButton id="LinkAdd" runat="server">片区管理</asp:LinkButton>
					<asp:Button id="Button1" runat="server" Text="添加管理员"></asp:Button>
					<asp:Button id="ButUpdate" runat="server" Text="管理员管理"></asp:Button></td></tr>
			</table>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1px">
				<HeaderStyle Font-Bold="True" BackColor="#c8dbed"></HeaderStyle>
				<Columns>
					<asp:BoundColumn DataField="id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="School" HeaderText="社区名称"></asp:BoundColumn>
					<asp:BoundColumn DataField="Remarks" HeaderText="备注"></asp:BoundColumn>
					<asp:ButtonColumn Text="修改" CommandName="update" HeaderText="修改"></asp:ButtonColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete" HeaderText="删除"></asp:ButtonColumn>
					<asp:BoundColumn DataField="Province" HeaderText="省份"></asp:BoundColumn>
					<asp:BoundColumn DataField="City" HeaderText="城市"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
