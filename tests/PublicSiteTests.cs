// The public site: registration, sign-in and sign-out, the home page,
// news, the repair lists with one request, dining rooms and companies.
using System.Text.RegularExpressions;

namespace tests;

/// <summary>
/// Exercises the public pages end to end through Browser, with a fresh Browser (and so a separate
/// cookie session) for each visitor, resident or administrator a test needs. Resident supplies
/// registered, signed-in accounts and filed repair requests. Clicks on LinkButtons and grid links
/// are replayed by reading the __doPostBack target out of the link's href and posting it as
/// __EVENTTARGET, while plain links are followed by their href. Titles and names come from
/// Browser.Unique, so tests can add rows to a shared database without meeting rows left by earlier
/// runs.
/// </summary>
public class PublicSiteTests
{

	// Clicks a LinkButton or grid button by its text (the exact text first): posts back its target.
	static string Click(Browser b, string text)
	{
		// Only anchors whose href calls __doPostBack count here; plain hyperlinks are not
		// postbacks and are read with Href instead.
		var links = b.Doc.QuerySelectorAll("a").Where(a => (a.GetAttribute("href") ?? "").Contains("__doPostBack")).ToList();
		// An exact match wins so that a short text such as "首页" cannot pick a longer link that
		// merely contains it; only when none matches exactly is the first containing link used,
		// and First throws if none contains it either.
		var link = links.FirstOrDefault(a => a.TextContent.Trim() == text) ?? links.First(a => a.TextContent.Contains(text));
		// The regex keeps the first quoted argument of __doPostBack, e.g.
		// "javascript:__doPostBack('X','')" gives X, which Post sends as __EVENTTARGET because
		// target is true.
		return b.Post(Regex.Match(link.GetAttribute("href"), @"__doPostBack\('([^']*)'").Groups[1].Value, null, true);
	}

	/// <summary>
	/// Returns the href exactly as written in the page, relative or not; First throws when no
	/// anchor's trimmed text equals text.
	/// </summary>
	static string Href(Browser b, string text) => b.Doc.QuerySelectorAll("a").First(a => a.TextContent.Trim() == text).GetAttribute("href");

	[Fact]
	public void Register()
	{
		var b = new Browser();
		var name = Browser.Unique("r");
		// Resident.Register files the ID number in the back office before posting reg.aspx, so
		// this first registration is expected to succeed.
		Assert.Contains("alert('注册成功，请登录')", Resident.Register(b, name, Resident.Pwd));
		b.Get("/galriVo/reg.aspx");
		// A fresh user name but the first account's email, so the refusal asserted next can only
		// come from the email.
		b.Post("ButReg", new() { ["TextUid"] = name + "b", ["TextPwd"] = Resident.Pwd, ["TextPwd2"] = Resident.Pwd, ["TextEmail"] = name + "@x.cn", ["TextName"] = "张三", ["TextNumder"] = Resident.IdNumber(name) });
		Assert.Contains("alert('该邮箱已被注册')", b.Html);
		// One account per ID number: a second account with the same number is refused and not added.
		b.Post("ButReg", new() { ["TextUid"] = name + "b", ["TextPwd"] = Resident.Pwd, ["TextPwd2"] = Resident.Pwd, ["TextEmail"] = name + "b@x.cn", ["TextName"] = "张三", ["TextNumder"] = Resident.IdNumber(name) });
		Assert.Contains("alert('该证件号码已被注册')", b.Html);
		// The refused account must not exist: signing in with its name fails.
		Assert.Contains("alert('用户名或者密码错误')", Resident.SignIn(new Browser(), name + "b", Resident.Pwd));
	}

	[Fact]
	public void SignInAndOut()
	{
		var b = Resident.SignedIn(out var name);
		// The $= selector matches the id by its ending, because controls inside the user control
		// carry a prefix before their own id.
		Assert.Equal(name, b.Doc.QuerySelector("[id$=Label2]").TextContent);
		// From index.aspx the link is relative to the site root; from GLOBAL/tree.aspx it starts
		// with "../" instead.
		Assert.StartsWith("galriVo/news.aspx?id=", Href(b, "通知公告"));
		b.Get("/galriVo/announce.aspx");
		Click(b, "退出");
		Assert.NotNull(b.Doc.QuerySelector("input[name$=txtUserName]"));
		b.Get("/galriVo/announce.aspx");
		// Field resolves the prefixed names of this page's sign-in box; signing in here must land
		// on /index.aspx.
		b.Post(Resident.Field(b, "btnLogin"), new() { [Resident.Field(b, "txtUserName")] = name, [Resident.Field(b, "txtPwd")] = Resident.Pwd });
		Assert.Equal("/index.aspx", b.Url.AbsolutePath);
		Click(b, "退出");
		Assert.Null(b.Doc.QuerySelector("[id$=Label2]"));
		b.Get("/GLOBAL/tree.aspx");
		// On tree.aspx the sign-in controls are posted by their bare names, and success answers
		// with a script that moves the top window to index.aspx.
		b.Post("btnLogin", new() { ["txtUserName"] = name, ["txtPwd"] = Resident.Pwd });
		Assert.Contains("top.window.location='../index.aspx'", b.Html);
		Assert.StartsWith("../galriVo/news.aspx?id=", Href(b, "通知公告"));
	}

	[Fact]
	public void HomePageForVisitorAndResident()
	{
		var v = new Browser();
		v.Get("/index.aspx");
		Assert.Contains("欢迎光临物业报修系统", v.Html);
		// A visitor sees the welcome text but no list of latest repair requests.
		Assert.DoesNotContain("最新报修", v.Html);
		var b = Resident.SignedIn(out var name);
		var title = Browser.Unique("首页报修");
		Resident.File(b, title);
		b.Get("/index.aspx");
		Assert.Contains("最新新闻", b.Html);
		// The request just filed must appear on the home page as a postback link leading to its
		// details.
		Click(b, title);
		Assert.Equal("/galriVo/myrepair_show.aspx", b.Url.AbsolutePath);
		Assert.Contains(title, b.Doc.GetElementById("lblTitle").TextContent);
		b.Get("/galriVo/leaveword.aspx");
		// The reply is posted right after viewing the request, and the home page then names the
		// replying resident.
		b.Post("Button1", new() { ["content1"] = "请尽快上门" });
		b.Get("/index.aspx");
		Assert.Contains("最新回复：" + name, b.Html);
	}

	[Fact]
	public void NewsListAndItem()
	{
		var b = Resident.SignedIn(out _);
		// The first row of the news grid gives both the type link and the title link used below.
		var type = b.Doc.QuerySelector("#DataGrid1 a[id*=LinkButton2]").TextContent;
		var title = b.Doc.QuerySelector("#DataGrid1 a[id*=lbtnTitle]").TextContent;
		Click(b, title);
		Assert.Equal("/galriVo/newsshow.aspx", b.Url.AbsolutePath);
		Assert.Equal(title, b.Doc.GetElementById("lblTitle").TextContent);
		Assert.Equal(type, b.Doc.GetElementById("lblType").TextContent);
		b.Get(Href(b, "返回新闻列表"));
		// The back link returns to the list filtered by the article's type: the type link's href
		// equals the list's own page name plus query string.
		Assert.Equal(Href(b, type), "news.aspx" + b.Url.Query);
		Assert.Equal(type, b.Doc.GetElementById("lblType").TextContent);
		Click(b, title);
		Assert.Equal(title, b.Doc.GetElementById("lblTitle").TextContent);
	}

	[Fact]
	public void RepairListsAndOneRequest()
	{
		var b = Resident.SignedIn(out _);
		Resident.File(b, Browser.Unique("分页报修"));
		var v = new Browser();
		// Each errText key selects a different list of requests, named in Label1; "z" lists them
		// all.
		foreach (var (key, label) in new[] { ("y1", "有回复的报修"), ("c1", "已处理的报修"), ("w1", "未处理的报修"), ("z", "查看所有") })
		{
			v.Get("/galriVo/RepairMaster.aspx?errText=" + key);
			Assert.Equal(label, v.Doc.GetElementById("Label1").TextContent);
		}
		// Ten a page: eleven requests at least make a second page; the newest comes first.
		for (var i = int.Parse(Regex.Match(v.Doc.GetElementById("gy").TextContent, @"\d+").Value); i < 10; i++)
			Resident.File(b, Browser.Unique("分页报修"));
		var title = Browser.Unique("列表报修");
		Resident.File(b, title);
		v.Get("/galriVo/RepairMaster.aspx?errText=z");
		// After "最后一页" the page indicator in myjr no longer starts with "1/"; after "首页" it does
		// again.
		Click(v, "最后一页");
		Assert.False(v.Doc.GetElementById("myjr").TextContent.StartsWith("1/"));
		Click(v, "首页");
		Assert.StartsWith("1/", v.Doc.GetElementById("myjr").TextContent);
		// The visitor is not signed in, yet can open a request from the list and see its content.
		Click(v, title);
		Assert.Equal("/galriVo/myrepair_show.aspx", v.Url.AbsolutePath);
		Assert.Contains("水管坏了", v.Html);
		Click(v, "返回");
		// The return link brings back the list with the same errText query it was opened from.
		Assert.Equal("?errText=z", v.Url.Query);
	}

	[Fact]
	public void DiningRoomAndCompany()
	{
		var admin = new Browser();
		admin.AdminLogin();
		// Flag 1 adds a dining room listed on announce.aspx and shown by diniroom.aspx; Flag 2
		// adds a company listed on Communication.aspx and shown by company.aspx.
		foreach (var (flag, list, detail) in new[] { ("1", "announce.aspx", "diniroom.aspx"), ("2", "Communication.aspx", "company.aspx") })
		{
			var name = Browser.Unique("店" + flag);
			admin.Get("/admin/add_company.aspx?Flag=" + flag);
			admin.Post("btnAdd", new()
			{
				["txtTitle"] = name, ["content1"] = "物美价廉", ["txtLinkMan"] = "王经理", ["txtPhone"] = "0591-8888888",
				["txtQQ"] = "123456", ["txtEmail"] = "wang@x.cn", ["txtJob"] = "经理", ["txtMobile"] = "13800000000"
			});
			// A fresh Browser, not signed in, reads the public list and detail pages.
			var b = new Browser();
			b.Get("/galriVo/" + list);
			b.Get(Href(b, name));
			Assert.StartsWith("/galriVo/" + detail, b.Url.AbsolutePath);
			Assert.Equal(name, b.Doc.GetElementById("lblName").TextContent);
			Assert.Equal("王经理", b.Doc.GetElementById("lblLinkMan").TextContent);
			// btnReturn is posted with the page's own fields only and must lead back to the list.
			b.Post("btnReturn");
			Assert.Equal("/galriVo/" + list, b.Url.AbsolutePath);
		}
	}

	[Fact]
	public void TestPagesRender()
	{
		var b = new Browser();
		b.Get("/selectTime.aspx");
		// Only the status is checked: the page must render without a server error.
		Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
	}

	[Fact]
	public void SignInRefused()
	{
		var b = new Browser();
		Resident.SignIn(b, Browser.Unique("nobody"), "wrong");
		Assert.Contains("alert('用户名或者密码错误')", b.Html);
		// Empty fields bring a different alert than wrong ones, and the sign-in box is rendered
		// again.
		Resident.SignIn(b, "", "");
		Assert.Contains("alert('请填写完整')", b.Html);
		Assert.NotNull(b.Doc.QuerySelector("input[name$=txtUserName]"));
	}

	[Fact]
	public void RegisterRefusesIdNumberNotOnFile()
	{
		var b = new Browser();
		b.Get("/galriVo/reg.aspx");
		var name = Browser.Unique("r");
		// An ID number starting with "NO" is never filed through UserAdd.aspx, so registration is
		// refused.
		b.Post("ButReg", new() { ["TextUid"] = name, ["TextPwd"] = Resident.Pwd, ["TextPwd2"] = Resident.Pwd, ["TextEmail"] = name + "@x.cn", ["TextName"] = "张三", ["TextNumder"] = "NO" + name });
		Assert.Contains("alert('证件号码不在住户档案中，请与物业联系')", b.Html);
	}
}
