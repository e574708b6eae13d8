// The signed-in resident's pages (galriVo/): file, change and delete repair requests, reply to one,
// messages to the managers, password, dorm and profile; and the checks these pages make.
using System.Text.RegularExpressions;

namespace tests;

/// <summary>
/// Tests the resident's pages under galriVo/ with a Browser from Resident.SignedIn, usually taking
/// an action twice: first through PostExpired, which replays the page from a cookieless copy that
/// must meet the SignIn alert, then for real. Image buttons are clicked by posting their .x and .y
/// coordinate fields, and links in grid rows by the __doPostBack target of their row. Relative URLs
/// such as "mynote.aspx" resolve against the page last loaded, so the order of Get calls in each
/// test matters. A second resident checks that one account cannot read another's request or
/// message.
/// </summary>
public class ResidentTests
{
	/// <summary>
	/// The alert a galriVo page gives a post without a session; passed to PostExpired as the script
	/// it must find.
	/// </summary>
	const string SignIn = "alert('请重新登入！')";

	// The postback target of the link (in a grid row) whose row holds the given text.
	static string RowLink(Browser b, string rowText, string linkText) =>
		Regex.Match(b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(rowText))
			.QuerySelectorAll("a").First(a => a.TextContent == linkText).GetAttribute("href"), @"__doPostBack\('([^']+)'").Groups[1].Value;

	/// <summary>
	/// A browser clicking an image button sends name.x and name.y, which ASP.NET takes as the
	/// click, so Post is then called with button null and adds nothing more. The coordinates go
	/// into the given dictionary, which is returned so it can carry the other fields too.
	/// </summary>
	static Dictionary<string, string> Click(string imageButton, Dictionary<string, string> fields = null)
	{
		fields ??= new();
		fields[imageButton + ".x"] = "5";
		fields[imageButton + ".y"] = "5";
		return fields;
	}

	// Files a request with the first fault kind through myrepair.aspx; returns its id from mynote.aspx.
	static string File(Browser b, string title)
	{
		Resident.File(b, title);
		// Resolved against myrepair.aspx, this loads galriVo/mynote.aspx.
		b.Get("mynote.aspx");
		// The id is the digits after "id=" in the href of the link holding the title, e.g.
		// "...?id=42" gives "42".
		return Regex.Match(b.Doc.QuerySelectorAll("a").First(a => a.TextContent.Contains(title)).GetAttribute("href"), @"id=(\d+)").Groups[1].Value;
	}

	[Fact]
	public void FileARequestAndSeeItInMynote()
	{
		var b = Resident.SignedIn(out _);
		var title = Browser.Unique("报修");
		b.Get("/galriVo/myrepair.aspx");
		// The cookieless post with this title must stop at the sign-in alert; the request is then
		// filed for real.
		b.PostExpired(null, Click("ImageButton1", new() { ["TextBox1"] = title }), SignIn);
		var id = File(b, title);
		// A new request's row on mynote.aspx carries 否.
		Assert.Contains("否", b.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(title)).TextContent);
		b.Get("myrepair_modi.aspx?id=" + id);
		// The edit page is filled from the filed request: its content, its checked fault kind and
		// day 20 as Resident.File posted it.
		Assert.Contains("水管坏了", b.Doc.QuerySelector("textarea[name=content1]").TextContent);
		Assert.NotNull(b.Doc.QuerySelector("input[type=checkbox][checked]"));
		Assert.Equal("20", b.Doc.QuerySelector("select[name=ddlday] option[selected]").TextContent);
	}

	[Fact]
	public void ChangeAndDeleteARequest()
	{
		var b = Resident.SignedIn(out _);
		var id = File(b, Browser.Unique("旧"));
		var title = Browser.Unique("新");
		b.Get("myrepair_modi.aspx?id=" + id);
		b.Post(null, Click("ImageButton1", new() { ["TextBox1"] = title, ["content1"] = "门锁坏了" }));
		Assert.Contains("修改成功", b.Html);
		b.Get("mynote.aspx");
		Assert.Contains(title, b.Html);
		b.Get("myrepair_modi.aspx?id=" + id);
		Assert.Contains("门锁坏了", b.Html);
		// ImageButton2 deletes; the cookieless attempt must fail, leaving the request in place for
		// the checks and the deletion below.
		b.PostExpired(null, Click("ImageButton2"), SignIn);
		var other = Resident.SignedIn(out _);
		other.Get("/galriVo/myrepair_modi.aspx?id=" + id);
		// Another resident opening the same id must not be shown its content.
		Assert.DoesNotContain("门锁坏了", other.Html);
		b.Post(null, Click("ImageButton2"));
		Assert.Contains("删除成功", b.Html);
		b.Post(null, Click("ImageButton1"));
		// Saving after the deletion reports that the request no longer exists and sends the
		// browser to index.aspx.
		Assert.Contains("已经不存在'); window.location.href='../index.aspx'", b.Html);
		b.Get("mynote.aspx");
		Assert.DoesNotContain(title, b.Html);
	}

	[Fact]
	public void ReplyToARequest()
	{
		var b = Resident.SignedIn(out var name);
		var title = Browser.Unique("回复");
		File(b, title);
		b.PostExpired(RowLink(b, title, "查看"), null, SignIn, true);
		// After the request has been viewed, leaveword.aspx and myrepair_show.aspx are loaded
		// without an id and still refer to it.
		b.Post(RowLink(b, title, "查看"), target: true);
		Assert.EndsWith("myrepair_show.aspx", b.Url.AbsolutePath);
		var reply = Browser.Unique("已经好了");
		b.Get("leaveword.aspx");
		b.PostExpired("Button1", new() { ["content1"] = reply }, SignIn);
		b.Post("Button1", new() { ["content1"] = reply });
		Assert.Contains("提交留言成功", b.Html);
		b.Get("myrepair_show.aspx");
		Assert.Contains(reply, b.Html);
		b.Get("../index.aspx");
		Assert.Contains("最新回复：" + name, b.Html);
	}

	[Fact]
	public void PostListViewChangeAndDeleteAMessage()
	{
		var b = Resident.SignedIn(out _);
		var text = Browser.Unique("楼道灯坏了");
		b.Get("galriVo/AddFroum.aspx");
		b.PostExpired(null, Click("ImageButton1", new() { ["Other"] = text }), SignIn);
		b.Post(null, Click("ImageButton1", new() { ["Other"] = text }));
		Assert.Contains("添加成功", b.Html);
		b.Get("ManagementForum.aspx");
		// In ManagementForum the message text is itself the link to its details.
		b.Post(RowLink(b, text, text), target: true);
		Assert.EndsWith("selectForum.aspx", b.Url.AbsolutePath);
		Assert.Equal(text, b.Doc.GetElementById("ms").TextContent);
		b.PostExpired("LinkButton3", null, SignIn, true);
		b.Get("ManagementForum.aspx");
		// The edit link is a plain hyperlink, so it is followed by its href rather than posted
		// back.
		b.Get(b.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(text)).QuerySelectorAll("a").First(a => a.TextContent == "修改").GetAttribute("href"));
		Assert.Equal(text, b.Doc.GetElementById("Other").TextContent);
		var other = Resident.SignedIn(out _);
		// The other resident opens the same edit URL and must not be shown the message.
		other.Get(b.Url.ToString());
		Assert.DoesNotContain(text, other.Html);
		var changed = text + "改";
		b.Post(null, Click("ImageButton1", new() { ["Other"] = changed }));
		Assert.Contains("修改成功！", b.Html);
		b.Get("ManagementForum.aspx");
		b.PostExpired(RowLink(b, changed, "删除"), null, SignIn, true);
		b.Post(RowLink(b, changed, "删除"), target: true);
		Assert.DoesNotContain(changed, b.Html);
		// Deleting the only message on a second page brings back the first.
		for (var i = 0; i < 11; i++)
		{
			b.Get("AddFroum.aspx");
			b.Post(null, Click("ImageButton1", new() { ["Other"] = text + i }));
		}
		b.Get("ManagementForum.aspx");
		// Eleven messages with ten a page leave exactly one on page two; LinkButton1 goes there,
		// and RowLink finds that one row by the shared text prefix.
		b.Post("LinkButton1", target: true);
		b.Post(RowLink(b, text, "删除"), target: true);
		Assert.Equal(10, b.Doc.QuerySelectorAll("a").Count(a => a.TextContent == "删除"));
	}

	[Fact]
	public void ChangePassword()
	{
		var b = Resident.SignedIn(out var name);
		b.Get("galriVo/updatePwd.aspx");
		// TextNewsPwd and TextNewPwd are the new password and its confirmation; success lands on
		// news.aspx.
		b.Post("ButOK", new() { ["TextPwd"] = Resident.Pwd, ["TextNewsPwd"] = "new456", ["TextNewPwd"] = "new456" });
		Assert.EndsWith("news.aspx", b.Url.AbsolutePath);
		var c = new Browser();
		// A fresh Browser signs in with the new password and must reach mynote.aspx without the
		// re-login alert.
		Resident.SignIn(c, name, "new456");
		c.Get("galriVo/mynote.aspx");
		Assert.DoesNotContain("请重新登入", c.Html);
	}

	[Fact]
	public void ChangeDorm()
	{
		var b = Resident.SignedIn(out var name);
		b.Get("galriVo/updatePwd.aspx");
		// Changing the dorm takes the user name and current password along with building and room.
		b.Post("Button1OK", new() { ["TextBoxUser"] = name, ["TextBox2"] = Resident.Pwd, ["TextBox3"] = "7", ["TextBox4"] = "702" });
		Assert.Contains("修改成功！", b.Html);
		b.Get("AddFroum.aspx");
		// The dorm is shown as building#room, here 7#702.
		Assert.Equal("7#702", b.Doc.GetElementById("Label1").TextContent);
	}

	[Fact]
	public void ChangeProfile()
	{
		var b = Resident.SignedIn(out var name);
		b.Get("galriVo/updatereg.aspx");
		Assert.Equal(name, b.Doc.GetElementById("TextUid").GetAttribute("value"));
		b.PostExpired("ButAcquisition", new() { ["TextNumder"] = Resident.IdNumber(name) }, SignIn);
		b.Post("ButUpdate", new() { ["TextName"] = "新名" + name, ["TextNumder"] = Resident.IdNumber(name), ["TextBox2"] = "8", ["TextBox3"] = "808" });
		b.Get("myrepair.aspx");
		Assert.Equal("新名" + name, b.Doc.GetElementById("zname").TextContent);
		Assert.Equal("8#808", b.Doc.GetElementById("Label2").TextContent);
		// No address is posted here, yet the page shows 福建省福州市.
		Assert.Equal("福建省福州市", b.Doc.GetElementById("Address").TextContent);
	}

	[Fact]
	public void NotSignedInIsSentHome()
	{
		var b = new Browser();
		b.Get("galriVo/mynote.aspx");
		Assert.Contains("alert('请重新登入！');window.location.href='../index.aspx'", b.Html);
		// The page stops at the alert and renders no grid.
		Assert.Null(b.Doc.GetElementById("DataGrid1"));
	}

	[Fact]
	public void EmptyMessageIsRefused()
	{
		var b = Resident.SignedIn(out _);
		b.Get("galriVo/AddFroum.aspx");
		// An empty message is refused, so a new resident's list still shows that there are no
		// messages.
		b.Post(null, Click("ImageButton1", new() { ["Other"] = "" }));
		Assert.Contains("alert('请填写完整')", b.Html);
		b.Get("ManagementForum.aspx");
		Assert.Contains("你还没有留言", b.Html);
	}

	[Fact]
	public void WrongOldPasswordIsRefused()
	{
		var b = Resident.SignedIn(out _);
		b.Get("galriVo/updatePwd.aspx");
		b.Post("ButOK", new() { ["TextPwd"] = "wrong", ["TextNewsPwd"] = "x1", ["TextNewPwd"] = "x1" });
		// A wrong old password is reported in the err label.
		Assert.Equal("请确认你输入的原始密码", b.Doc.GetElementById("err").TextContent);
	}
}
