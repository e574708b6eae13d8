// The back office, part 2 (admin/): repair requests, fault kinds, news, messages, replies per request,
// statistics, dining rooms and companies; and the refusals these pages make.
using System.Text.RegularExpressions;
using AngleSharp.Dom;

namespace tests;

public class BackOfficeTests2
{
	/// <summary>
	/// A fresh browser signed in as the default admin, left on the page where sign-in lands.
	/// </summary>
	static Browser Admin()
	{
		var b = new Browser();
		b.AdminLogin();
		return b;
	}

	// A signed-in resident (dorm 1#room) who has filed one request through galriVo/myrepair.aspx.
	static Browser Filed(string title, out string name, string room = "101")
	{
		// room sets the resident's room, so a unique room can later be searched for as a single
		// record.
		var r = Resident.SignedIn(out name, room);
		Resident.File(r, title);
		return r;
	}

	/// <summary>
	/// Last picks the innermost matching row when tables nest. If no row holds the text, Last
	/// throws.
	/// </summary>
	static IElement Row(Browser b, string text) => b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(text));
	/// <summary>
	/// The name of the row's check box. Posting that name with "on" ticks the row.
	/// </summary>
	static string Box(Browser b, string text) => Row(b, text).QuerySelector("input[type=checkbox]").GetAttribute("name");
	static string Href(IElement scope, string link) => scope.QuerySelectorAll("a").First(a => a.TextContent == link).GetAttribute("href");
	/// <summary>
	/// The first argument of the link's __doPostBack call, for posting that link back.
	/// </summary>
	static string Target(IElement scope, string link) => Regex.Match(Href(scope, link), @"__doPostBack\('([^']+)'").Groups[1].Value;
	/// <summary>
	/// Only the grid's text, so checks ignore the search box, which still holds the searched title
	/// after a postback.
	/// </summary>
	static string Grid(Browser b) => b.Doc.GetElementById("DataGrid1").TextContent;
	/// <summary>
	/// Cells 9 and 10 of the row: 否, 否 for a new request and 是, 是 once it has been handled and
	/// answered.
	/// </summary>
	static string[] Flags(Browser b, string text) => Row(b, text).Children.Skip(8).Take(2).Select(c => c.TextContent).ToArray();

	[Fact]
	public void AllRequestsSearchFilterSortAndDelete()
	{
		var title = Browser.Unique("漏水");
		Filed(title, out _);
		var b = Admin();
		b.Get("Manager_err_manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		// The title is unique, so exactly one record matches.
		Assert.Contains("共有1条记录", b.Html);
		Assert.Equal(new[] { "否", "否" }, Flags(b, title));
		// The new request is listed under filter 2 and absent under filter 1.
		b.Post("DropDownList1", new() { ["DropDownList1"] = "2" }, target: true);
		Assert.Contains(title, b.Html);
		b.Post("DropDownList1", new() { ["DropDownList1"] = "1" }, target: true);
		Assert.DoesNotContain(title, Grid(b));
		b.Post("ButDorm");
		Assert.Matches(@"共有\d+条记录", b.Doc.GetElementById("Label5").TextContent);
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		// Ticks the request's box and deletes it. Searching again then finds no record.
		b.Post("ButDelete", new() { [Box(b, title)] = "on" });
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		Assert.Contains("共有0条记录", b.Html);
	}

	[Fact]
	public void AreaManagerListsFiltersAndDeletesOwnRequests()
	{
		var title = Browser.Unique("门坏");
		Filed(title, out _);
		var admin = Admin();
		admin.Get("ManagerAdd.aspx");
		var mgr = Browser.Unique("m");
		// A manager filed with no power box cleared must see the resident's request on
		// err_manage.aspx.
		admin.Post("ButAdd", new() { ["TextUserName"] = mgr, ["TextPwd"] = "pw1", ["TextTrueName"] = "经理" + mgr });
		var b = new Browser();
		b.AdminLogin(mgr, "pw1");
		b.Get("err_manage.aspx");
		Assert.Equal(new[] { "否", "否" }, Flags(b, title));
		b.Post("DropDownList1", new() { ["DropDownList1"] = "4" }, target: true);
		Assert.Contains(title, b.Html);
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		// The first delete is sent with PostExpired; Button20 then removes the ticked request.
		b.PostExpired("ButDelete", new() { [Box(b, title)] = "on" });
		b.Post("Button20", new() { [Box(b, title)] = "on" });
		Assert.DoesNotContain(title, Grid(b));
	}

	[Fact]
	public void HandleAndAnswerARequest()
	{
		var title = Browser.Unique("灯坏");
		Filed(title, out _);
		var b = Admin();
		b.Get("Manager_err_manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		// The 处理 link is an ordinary href, so it is fetched with Get rather than posted back.
		b.Get(Href(Row(b, title), "处理"));
		Assert.Equal(title, b.Doc.GetElementById("txtTitle").GetAttribute("value"));
		// Only the title varies between filed requests, so the body checked here is 水管坏了.
		Assert.Equal("水管坏了", b.Doc.QuerySelector("textarea[name=content1]").TextContent);
		var done = b.Doc.GetElementById("key2");
		// Finds the fault-kind check box by the label element that follows it.
		var kind = b.Doc.QuerySelectorAll("input[type=checkbox]").First(c => c.NextElementSibling.TextContent == "门锁损坏");
		// Ticks key2 and the 门锁损坏 kind and writes an answer. After saving, the flags cells read 是,
		// 是.
		b.Post("Butupdate", new() { [done.GetAttribute("name")] = done.GetAttribute("value"), [kind.GetAttribute("name")] = kind.GetAttribute("value"), ["TextKey3"] = "明天上门" });
		Assert.EndsWith("Manager_err_manage.aspx", b.Url.AbsolutePath);
		b.Post("ButSelect", new() { ["TextSelect"] = title });
		Assert.Equal(new[] { "是", "是" }, Flags(b, title));
		b.Get(Href(Row(b, title), "处理"));
		Assert.Equal("明天上门", b.Doc.GetElementById("TextKey3").TextContent);
		// On reopening, the ticked kind must come back checked.
		Assert.True(b.Doc.GetElementById(kind.Id).HasAttribute("checked"));
		// Deleting from the handling page returns to the list without the request.
		b.Post("delete");
		Assert.EndsWith("Manager_err_manage.aspx", b.Url.AbsolutePath);
		Assert.DoesNotContain(title, b.Html);
	}

	[Fact]
	public void RequestPageWithoutAnIdGoesToTheList()
	{
		var b = Admin();
		// An empty id must not fail; the page sends the browser to the request list.
		b.Get("err_search_arranges.aspx?id=");
		Assert.EndsWith("err_manage.aspx", b.Url.AbsolutePath);
	}

	[Theory]
	[InlineData("Manager_err_manage.aspx"), InlineData("err_manage.aspx"), InlineData("err_search_arranges.aspx?id=1"), InlineData("err_type.aspx")]
	[InlineData("Manager_namesManagement.aspx"), InlineData("newsTextUpdate.aspx"), InlineData("FroumManagement.aspx"), InlineData("FroumReply.aspx")]
	[InlineData("err_print.aspx"), InlineData("err_print2.aspx?name=xa"), InlineData("Diniroom_Manage.aspx"), InlineData("Company_Manage.aspx")]
	[InlineData("add_company.aspx?Flag=1"), InlineData("edit_company.aspx?id=1"), InlineData("edit_dini.aspx?id=1"), InlineData("leavewordManager.aspx")]
	public void NotSignedInIsSentToSignIn(string page)
	{
		var b = new Browser();
		b.Get("admin/" + page);
		// A page may answer with a redirect or with a script that moves the top window, so either
		// one passes.
		Assert.True(b.Url.AbsolutePath.EndsWith("Man_Log.aspx") || b.Html.Contains("location='Man_Log.aspx'"), b.Html);
	}

	[Fact]
	public void FaultKindsAddRenameAndDelete()
	{
		var b = Admin();
		b.Get("err_type.aspx");
		var big = Browser.Unique("类");
		b.Post("LinkAdd", target: true);
		// Adds a top-level kind, selects it by its link, and renames it. The local big then tracks
		// the new name.
		b.Post("ButtaddBing", new() { ["Textadd"] = big });
		b.Post(Target(b.Doc.Body, big), target: true);
		b.Post("ButtBigClass", new() { ["TextBigClass"] = big + "改" });
		big += "改";
		var small = Browser.Unique("小");
		b.Post("Add", target: true);
		var value = b.Doc.QuerySelectorAll("#DropSmall option").First(o => o.TextContent == big).GetAttribute("value");
		// DropSmall takes the option value of the renamed top-level kind, so the sub-kind is filed
		// under it.
		b.Post("buttadd", new() { ["DropSmall"] = value, ["TextCategory"] = small });
		b.Post(Target(b.Doc.Body, big), target: true);
		// The sub-kind's link only shows once its parent is selected, so every sub-kind step
		// selects big first.
		b.Post(Target(b.Doc.Body, small), target: true);
		b.Post("BuLaws", new() { ["Laws"] = small + "改" });
		b.Post(Target(b.Doc.Body, big), target: true);
		b.Post(Target(b.Doc.Body, small + "改"), target: true);
		// The sub-kind has to be deleted before its parent; the parent delete comes last.
		b.Post("buDelete");
		b.Post(Target(b.Doc.Body, big), target: true);
		Assert.DoesNotContain(small, b.Html);
		b.Post("ButtdeleteBig");
		Assert.DoesNotContain(big, b.Html);
	}

	[Fact]
	public void FaultKindNameInUseIsRefused()
	{
		var b = Admin();
		b.Get("err_type.aspx");
		b.Post("LinkAdd", target: true);
		b.Post("ButtaddBing", new() { ["Textadd"] = "水电" });
		// The test relies on 水电 already existing as a kind name.
		Assert.Contains("这个名字已经被人使用过了", b.Html);
	}

	// No page adds news: the test files one through the database's own sp_AddAnnounce, by osql.
	static void AddNews(string title) =>
		SetupTests.Run($"{SetupTests.Top}/stubs/osql", out _, "-U", "sa", "-P", "sa", "-S.", "-d", "bxxt", "-Q",
			$"exec sp_AddAnnounce N'通知公告', N'{title}', N'原内容', 0, N'admin'");

	[Fact]
	public void NewsListEditAndDelete()
	{
		var title = Browser.Unique("停水");
		AddNews(title);
		var b = Admin();
		b.Get("Manager_namesManagement.aspx");
		b.Post(Target(Row(b, title), "修改"), target: true);
		Assert.Equal(title, b.Doc.GetElementById("TextTitle").GetAttribute("value"));
		Assert.Equal("原内容", b.Doc.QuerySelector("textarea[name=content1]").TextContent);
		b.Post("ButUpdate", new() { ["TextTitle"] = title + "改", ["content1"] = "新内容" });
		Assert.Contains("修改成功！", b.Html);
		b.Get("Manager_namesManagement.aspx");
		Assert.Contains(title + "改", b.Html);
		b.Post("ButDelete", new() { [Box(b, title)] = "on" });
		Assert.DoesNotContain(title, b.Html);
	}

	[Fact]
	public void NewsPagedSelectAllAndDeleteTicked()
	{
		var tag = Browser.Unique("页");
		// Eleven items overflow one page. The checks below expect the earliest, -0, on the second
		// page.
		for (var i = 0; i < 11; i++)
			AddNews(tag + "-" + i);
		var b = Admin();
		b.Get("Manager_namesManagement.aspx");
		b.Post("LinkNext", target: true);
		Assert.StartsWith("2/", b.Doc.GetElementById("LabTotalPage").TextContent);
		Assert.Contains(tag + "-0", Grid(b));
		b.Post("LinkFirst", target: true);
		// CheckBox2 ticks every box in the grid and is then cleared again.
		b.Post("CheckBox2", new() { ["CheckBox2"] = "on" }, target: true);
		Assert.All(b.Doc.QuerySelectorAll("#DataGrid1 input"), c => Assert.True(c.HasAttribute("checked")));
		b.Post("CheckBox2", new() { ["CheckBox2"] = null }, target: true);
		b.PostExpired("ButDelete");
		// Ticks only the rows carrying the tag on the first page. The -0 row on page 2 is then
		// removed through its own 删除 link.
		b.Post("ButDelete", b.Doc.QuerySelectorAll("#DataGrid1 tr").Where(r => r.TextContent.Contains(tag))
			.ToDictionary(r => r.QuerySelector("input").GetAttribute("name"), r => "on"));
		b.Post(Target(Row(b, tag + "-0"), "删除"), target: true);
		Assert.DoesNotContain(tag, Grid(b));
	}

	[Fact]
	public void NewsWithoutTitleIsRefused()
	{
		var title = Browser.Unique("停电");
		AddNews(title);
		var b = Admin();
		b.Get("Manager_namesManagement.aspx");
		b.Post(Target(Row(b, title), "修改"), target: true);
		b.Post("ButUpdate", new() { ["TextTitle"] = "" });
		Assert.Contains("标题不能为空！", b.Html);
		b.Get("Manager_namesManagement.aspx");
		b.Post(Target(Row(b, title), "删除"), target: true);
		Assert.DoesNotContain(title, b.Html);
	}

	[Fact]
	public void AnswerAMessageAndTheResidentSeesIt()
	{
		var r = Filed(Browser.Unique("留"), out _);
		var text = Browser.Unique("楼道脏");
		r.Get("AddFroum.aspx");
		// A click on an image input is submitted as the name with .x and .y coordinates. No target
		// is named, so it counts as that button's click.
		r.Post(null, new() { ["ImageButton1.x"] = "5", ["ImageButton1.y"] = "5", ["Other"] = text });
		var b = Admin();
		b.Get("FroumManagement.aspx");
		b.Post(Target(Row(b, text), "回复"), target: true);
		Assert.Equal(text, b.Doc.GetElementById("TextFroum").TextContent);
		Assert.Equal("", b.Doc.GetElementById("TextReply").TextContent);
		b.PostExpired("ButOk", new() { ["TextReply"] = "过期" });
		b.Post("ButOk", new() { ["TextReply"] = "已安排保洁" });
		Assert.EndsWith("FroumManagement.aspx", b.Url.AbsolutePath);
		// The sixth cell shows 是 once the message has an answer.
		Assert.Contains("是", Row(b, text).Children[5].TextContent);
		r.Get("ManagementForum.aspx");
		// The resident opens the message through the link named by its text; jg then shows the
		// admin's answer.
		r.Post(Target(Row(r, text), text), target: true);
		Assert.Equal("已安排保洁", r.Doc.GetElementById("jg").TextContent);
	}

	[Fact]
	public void EmptyAnswerIsRefused()
	{
		var r = Filed(Browser.Unique("留"), out _);
		var text = Browser.Unique("噪音");
		r.Get("AddFroum.aspx");
		r.Post(null, new() { ["ImageButton1.x"] = "5", ["ImageButton1.y"] = "5", ["Other"] = text });
		var b = Admin();
		b.Get("FroumManagement.aspx");
		b.Post(Target(Row(b, text), "回复"), target: true);
		b.Post("ButOk", new() { ["TextReply"] = "" });
		Assert.Contains("回复请填写完整！", b.Html);
		b.Get("FroumManagement.aspx");
		b.Post(Target(Row(b, text), "删除"), target: true);
		Assert.DoesNotContain(text, b.Html);
	}

	[Fact]
	public void RepliesPerRequestListedAndDeleted()
	{
		var title = Browser.Unique("回");
		var r = Filed(title, out _);
		var reply = Browser.Unique("还没修");
		r.Get("mynote.aspx");
		// The reply is posted only after this request has been opened; the checks below expect the
		// reply listed with this request's body.
		r.Post(Target(Row(r, title), "查看"), target: true);
		r.Get("leaveword.aspx");
		r.Post("Button1", new() { ["content1"] = reply });
		var b = Admin();
		b.Get("leavewordManager.aspx");
		// Goes through at most 100 pages by 下一页 until the reply appears.
		for (var i = 0; i < 100 && !b.Html.Contains(reply); i++)
			b.Post(Target(b.Doc.Body, "下一页"), target: true);
		var item = b.Doc.QuerySelectorAll("tr").First(t => t.TextContent.Contains(reply));
		Assert.Contains("水管坏了", item.TextContent);
		// Presses the submit button in the reply's own row with the reply's box ticked.
		b.Post(item.QuerySelector("input[type=submit]").GetAttribute("name"), new() { [Box(b, reply)] = "on" });
		Assert.DoesNotContain(reply, b.Html);
	}

	[Fact]
	public void StatisticsSearchPrintAndExport()
	{
		var title = Browser.Unique("T");
		// A unique room number, so the search below matches only this resident.
		var room = Browser.Unique("");
		Filed(title, out var name, room);
		var b = Admin();
		b.Get("err_print.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = room });
		b.PostExpired("ButSelect", new() { ["TextSelect"] = room });
		var row = Row(b, name);
		// The fourth cell holds this resident's request count, one.
		Assert.Equal("1", row.Children[3].TextContent);
		Assert.Single(b.Doc.QuerySelectorAll("a").Where(a => a.TextContent == "打印"));
		b.Get(Href(row, "打印"));
		Assert.Contains(title, b.Html);
		Assert.Equal("1", b.Doc.GetElementById("LabZong").TextContent);
		var page = b.Url;
		// The doc export shows the content without the export button; the page is reloaded before
		// the xls export.
		b.Post("btnPrintExcel", new() { ["ddlSelect"] = "doc" });
		Assert.Contains(title, b.Html);
		Assert.DoesNotContain("btnPrintExcel", b.Html);
		b.Get(page.ToString());
		b.Post("btnPrintExcel", new() { ["ddlSelect"] = "xls" });
		Assert.Contains(title, b.Html);
	}

	// Ten more places named after name make a second page of its search; deleting all of that page
	// brings back the first, and then all of the first is deleted.
	static void DeleteTwoPages(Browser b, string flag, string page, string name)
	{
		b.Get("add_company.aspx?Flag=" + flag);
		for (var i = 0; i < 10; i++)
			b.Post("btnAdd", Place(name + "丙" + i));
		b.Get(page);
		b.Post("ButSelect", new() { ["TextSelect"] = name });
		// For example, dining rooms hold name, name改 and ten more, eleven rows, so the last page
		// holds one row. Companies hold twelve, leaving two rows on the last page.
		b.Post("lbtnLast", target: true);
		// Reads the ticked names of whichever page is showing at each call, so the second delete
		// covers the first page.
		Dictionary<string, string> all() => b.Doc.QuerySelectorAll("#DataGrid1 input[type=checkbox]").ToDictionary(c => c.GetAttribute("name"), c => "on");
		b.Post("btnDel", all());
		Assert.Equal(10, all().Count);
		b.Post("btnDel", all());
		Assert.DoesNotContain(name, Grid(b));
	}

	static Dictionary<string, string> Place(string name) => new()
	{
		["txtTitle"] = name, ["content1"] = "好地方", ["txtLinkMan"] = "王五", ["txtPhone"] = "0591-1234", ["txtQQ"] = "123456",
		["txtEmail"] = "w@x.cn", ["txtJob"] = "经理", ["txtMobile"] = "13900000000"
	};

	[Fact]
	public void DiningRoomsAddEditSearchAndDelete()
	{
		var b = Admin();
		var name = Browser.Unique("餐厅");
		b.Get("add_company.aspx?Flag=1");
		b.Post("btnAdd", Place(name));
		Assert.Contains("餐厅新增成功！", b.Html);
		b.Get("Diniroom_Manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = name });
		b.Get(Href(Row(b, name), "修改"));
		Assert.Equal("王五", b.Doc.GetElementById("txtLinkMan").GetAttribute("value"));
		b.PostExpired("btnEdit");
		b.Post("btnEdit", new() { ["txtTitle"] = name + "改" });
		Assert.Contains("修改成功！", b.Html);
		b.Get("Diniroom_Manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = name + "改" });
		// Row matches by prefix, so it finds the renamed place.
		Assert.Contains("王五", Row(b, name).TextContent);
		b.PostExpired("btnDel", new() { [Box(b, name)] = "on" });
		DeleteTwoPages(b, "1", "Diniroom_Manage.aspx", name);
	}

	[Fact]
	public void CompaniesSearchKeptWhilePagingEditAndDelete()
	{
		var b = Admin();
		var name = Browser.Unique("企业");
		b.Get("add_company.aspx?Flag=2");
		b.Post("btnAdd", Place(name));
		b.Post("btnAdd", Place(name + "乙"));
		Assert.Contains("企业新增成功！", b.Html);
		b.Get("Company_Manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = name + "乙" });
		b.Post("LBtnFirst", target: true);
		// StartsWith(name) would match both places. Exactly one link after LBtnFirst shows that
		// the search for name乙 is kept while paging.
		Assert.Single(b.Doc.QuerySelectorAll("a").Where(a => a.TextContent.StartsWith(name)));
		// Only the name乙 row is listed, so that is the place edited.
		b.Get(Href(Row(b, name), "修改"));
		b.PostExpired("btnEdit");
		b.Post("btnEdit", new() { ["txtPhone"] = "0591-9999" });
		Assert.Contains("修改成功！", b.Html);
		b.Get("Company_Manage.aspx");
		b.Post("ButSelect", new() { ["TextSelect"] = name });
		Assert.Contains("0591-9999", b.Html);
		DeleteTwoPages(b, "2", "Company_Manage.aspx", name);
	}

	[Fact]
	public void PlaceNameInUseIsRefusedAndReturnGoesBack()
	{
		var b = Admin();
		var name = Browser.Unique("餐厅");
		b.Get("add_company.aspx?Flag=1");
		b.Post("btnAdd", Place(name));
		b.Post("btnAdd", Place(name));
		// A second place with the same name is refused.
		Assert.Contains("餐厅新增失败！", b.Html);
		b.Post("btnReturn");
		Assert.EndsWith("Diniroom_Manage.aspx", b.Url.AbsolutePath);
		b.Post("ButSelect", new() { ["TextSelect"] = name });
		// Clean up: delete the one place that was added.
		b.Post("btnDel", new() { [Box(b, name)] = "on" });
	}

	[Fact]
	public void QQTestPageRefusesANonNumber()
	{
		var b = new Browser();
		// The page is opened without signing in.
		b.Get("admin/WebForm2.aspx");
		b.Post("Button1", new() { ["txtQQ"] = "abc" });
		Assert.Contains("QQ号码不正确", b.Html);
		b.Post("Button1", new() { ["txtQQ"] = "123456" });
		Assert.DoesNotContain("QQ号码不正确", b.Html);
	}
}
