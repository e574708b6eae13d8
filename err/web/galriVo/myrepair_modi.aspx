<%@ Page language="c#" Codebehind="myrepair_modi.aspx.cs" AutoEventWireup="false" Inherits="err.galriVo.myrepair_modi" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改报修</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h3>修改报修</h3>
			<table>
				<tr><td>故障类型：</td><td>
					<asp:DataList id="DataList1" runat="server">
						<ItemTemplate>
							<asp:Label id="LaId" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>'></asp:Label>
							<b><%# DataBinder.Eval(Container.DataItem, "type") %></b>
							<asp:CheckBoxList id="CheckBoxList1" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList>
						</ItemTemplate>
					</asp:DataList></td></tr>
				<tr><td>预约时间：</td><td>
					<asp:DropDownList id="ddlmonth" runat="server">
						<asp:ListItem>1</asp:ListItem>
						<asp:ListItem>2</asp:ListItem>
						<asp:ListItem>3</asp:ListItem>
						<asp:ListItem>4</asp:ListItem>
						<asp:ListItem>5</asp:ListItem>
						<asp:ListItem>6</asp:ListItem>
						<asp:ListItem>7</asp:ListItem>
						<asp:ListItem>8</asp:ListItem>
						<asp:ListItem>9</asp:ListItem>
						<asp:ListItem>10</asp:ListItem>
						<asp:ListItem>11</asp:ListItem>
						<asp:ListItem>12</asp:ListItem>
					</asp:DropDownList>月
					<asp:DropDownList id="ddlday" runat="server">
						<asp:ListItem>1</asp:ListItem>
						<asp:ListItem>2</asp:ListItem>
						<asp:ListItem>3</asp:ListItem>
						<asp:ListItem>4</asp:ListItem>
						<asp:ListItem>5</asp:ListItem>
						<asp:ListItem>6</asp:ListItem>
						<asp:ListItem>7</asp:ListItem>
						<asp:ListItem>8</asp:ListItem>
						<asp:ListItem>9</asp:ListItem>
						<asp:ListItem>10</asp:ListItem>
						<asp:ListItem>11</asp:ListItem>
						<asp:ListItem>12</asp:ListItem>
						<asp:ListItem>13</asp:ListItem>
						<asp:ListItem>14</asp:ListItem>
						<asp:ListItem>15</asp:ListItem>
						<asp:ListItem>16</asp:ListItem>
						<asp:ListItem>17</asp:ListItem>
						<asp:ListItem>18</asp:ListItem>
						<asp:ListItem>19</asp:ListItem>
						<asp:ListItem>20</asp:ListItem>
						<asp:ListItem>21</asp:ListItem>
						<asp:ListItem>22</asp:ListItem>
						<asp:ListItem>23</asp:ListItem>
						<asp:ListItem>24</asp:ListItem>
						<asp:ListItem>25</asp:ListItem>
						<asp:ListItem>26</asp:ListItem>
						<asp:ListItem>27</asp:ListItem>
						<asp:ListItem>28</asp:ListItem>
						<asp:ListItem>29</asp:ListItem>
						<asp:ListItem>30</asp:ListItem>
						<asp:ListItem>31</asp:ListItem>
					</asp:DropDownList>日
					<asp:DropDownList id="ddlshi" runat="server">
						<asp:ListItem>8</asp:ListItem>
						<asp:ListItem>9</asp:ListItem>
						<asp:ListItem>10</asp:ListItem>
						<asp:ListItem>11</asp:ListItem>
						<asp:ListItem>12</asp:ListItem>
						<asp:ListItem>13</asp:ListItem>
						<asp:ListItem>14</asp:ListItem>
						<asp:ListItem>15</asp:ListItem>
						<asp:ListItem>16</asp:ListItem>
						<asp:ListItem>17</asp:ListItem>
						<asp:ListItem>18</asp:ListItem>
						<asp:ListItem>19</asp:ListItem>
						<asp:ListItem>20</asp:ListItem>
					</asp:DropDownList>时</td></tr>
				<tr><td>标&nbsp;&nbsp;题：</td><td><asp:TextBox id="TextBox1" runat="server" Width="300px"></asp:TextBox></td></tr>
				<tr><td>故障描述：</td><td><textarea name="content1" rows="8" cols="60"><%# Server.HtmlEncode(NewsText) %></textarea></td></tr>
				<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="修改"></asp:ImageButton>
					<asp:ImageButton id="ImageButton2" runat="server" AlternateText="删除"></asp:ImageButton>
					<a href="mynote.aspx">返回我的报修</a>
					<asp:LinkButton id="LinkButton3" runat="server">返回首页</asp:LinkButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
