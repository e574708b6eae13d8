<%@ Page language="c#" Codebehind="WebErr1.aspx.cs" AutoEventWireup="false" Inherits="err.pellerix.WebErr1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>出错了</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<h3>对不起，操作出错了！</h3>
		<p>请检查输入的内容后再试一次，或者 <a href="javascript:history.back()">返回上一页</a>、<a href="Man_Log.aspx" target="_top">重新登录</a>。</p>
	</body>
</HTML>
