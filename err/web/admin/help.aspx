<%@ Page language="c#" Codebehind="help.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.help" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>使用帮助</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<h3>物业报修后台管理 使用帮助</h3>
		<ul>
			<li>左边是菜单，点菜单项在这里打开相应的管理页面；管理员看到全部菜单，物业经理只看到分配给他的项目。</li>
			<li>报修管理：查看、处理、回复、删除住户的报修；故障类别：维护故障大类和小类。</li>
			<li>留言管理、回复管理：答复住户给管理人员的留言，管理报修下的回复。</li>
			<li>住户管理：添加住户、批量导入住户（Excel）、修改和删除住户资料。</li>
			<li>系统管理（仅管理员）：社区、片区、省份城市，添加和管理后台管理员及其权限。</li>
			<li>用完请点“退出系统”。</li>
		</ul>
	</body>
</HTML>
