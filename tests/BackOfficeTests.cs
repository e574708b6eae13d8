// The back office, part 1: sign in and the menu, communities, sections, managers,
// provinces and cities, residents, and the refusals these pages make.
using System.Text;
using System.Text.RegularExpressions;

namespace tests;

public class BackOfficeTests
{
	/// <summary>
	/// Signs in as the default admin and then loads page. The name carries no admin/ prefix because
	/// sign-in leaves the browser at /admin/BackSystem.aspx.
	/// </summary>
	static Browser Admin(string page)
	{
		var b = new Browser();
		b.AdminLogin();
		b.Get(page);
		return b;
	}

	// The postback target of the link with this text in the grid row holding rowText.
	static string Link(Browser b, string rowText, string linkText)
	{
		// Rows of nested tables also contain the text of their inner rows, so Last picks the final
		// matching link. If no link matches, Last throws and the test fails at this point.
		var a = b.Doc.QuerySelectorAll("tr").Where(r => r.TextContent.Contains(rowText))
			.SelectMany(r => r.QuerySelectorAll("a")).Last(x => x.TextContent.Trim() == linkText);
		// Takes the first argument of the href's __doPostBack call. For example,
		// "javascript:__doPostBack('DataGrid1$_ctl3$_ctl0','')" gives DataGrid1$_ctl3$_ctl0.
		return Regex.Match(a.GetAttribute("href"), @"__doPostBack\('([^']+)'").Groups[1].Value;
	}

	// Pages through a paged grid until a row holds text; false when no page does.
	static bool FindRow(Browser b, string text)
	{
		// seen records each current-page number already visited, so a pager that keeps returning
		// to the same page ends the search with false instead of looping.
		for (var seen = new HashSet<string>(); !b.Html.Contains(text);)
		{
			// The pager's link after its current page: the next number, or "..." past the tenth page.
			var next = b.Doc.QuerySelectorAll("tr td span").Where(s => int.TryParse(s.TextContent, out _)).Select(s => s.NextElementSibling)
				.FirstOrDefault(a => a?.LocalName == "a" && (a.TextContent == "..." || int.TryParse(a.TextContent, out _)));
			// Stops when there is no further link, as on the last page, or when this current page
			// has been seen before.
			if (next == null || !seen.Add(next.PreviousElementSibling.TextContent)) return false;
			// For example, on page 3 the span "3" is followed by the link "4", so the grid moves
			// to page 4. On page 10 the link after it is "..." instead.
			b.Post(Regex.Match(next.GetAttribute("href"), @"__doPostBack\('([^']+)'").Groups[1].Value, target: true);
		}
		return true;
	}

	/// <summary>
	/// Files a manager with password pw1 and returns the page HTML from the post. Each index in
	/// withoutFlags names a CheckPower box whose value is set to null. In the test below, 1 and 6
	/// line up with the menu links HyperLink2 and HyperLink7, which come back empty.
	/// </summary>
	static string AddManager(string name, params int[] withoutFlags)
	{
		var b = Admin("ManagerAdd.aspx");
		var fields = new Dictionary<string, string> { ["TextUserName"] = name, ["TextPwd"] = "pw1", ["TextTrueName"] = "经理" + name };
		foreach (var i in withoutFlags) fields["CheckPower$" + i] = null;
		return b.Post("ButAdd", fields);
	}

	[Fact]
	public void SignInLandsOnTheFramesetWithTheMenu()
	{
		var b = new Browser();
		b.AdminLogin();
		Assert.EndsWith("/admin/BackSystem.aspx", b.Url.AbsolutePath);
		Assert.Contains("src=\"WebForm1.aspx\"", b.Html);
		b.Get("WebForm1.aspx");
		Assert.Equal("管理员", b.Doc.GetElementById("LabCompetence").TextContent);
		Assert.Equal("Manager_err_manage.aspx", b.Doc.GetElementById("HyperLink2").GetAttribute("href"));
		Assert.Equal("Manager_UserManagement.aspx", b.Doc.GetElementById("HyperLink8").GetAttribute("href"));
		Assert.Equal("社区管理", b.Doc.GetElementById("HyperLink11").TextContent);
	}

	[Fact]
	public void SignOutEndsTheSession()
	{
		var b = Admin("WebForm1.aspx");
		// The following plain post of the same LinkButton1 must still sign out after the
		// PostExpired call.
		b.PostExpired("LinkButton1", target: true);
		b.Post("LinkButton1", target: true);
		Assert.Contains("top.window.location='Man_Log.aspx'", b.Html);
		b.Get("AddSchool.aspx");
		// Once signed out, the page must not render its grid.
		Assert.DoesNotContain("DataGrid1", b.Html);
	}

	[Fact]
	public void CommunityIsAddedEditedAndDeleted()
	{
		var name = Browser.Unique("社区");
		var b = Admin("SchoolUpdate.aspx");
		// Opened directly, with no community chosen, SchoolUpdate.aspx lands on AddSchool.aspx
		// instead.
		Assert.EndsWith("/admin/AddSchool.aspx", b.Url.AbsolutePath);
		b.Post("ButAdd", new() { ["TextAdd"] = name, ["TextBox1"] = "备注" });
		Assert.Contains("添加成功", b.Html);
		b.Post(Link(b, name, "修改"), target: true);
		Assert.Equal(name, b.Doc.GetElementById("TextUpdateName").GetAttribute("value"));
		// The first round saves the form unchanged, and that must still report success. The second
		// round then changes the name and the remark.
		b.Post("ButUpdateSehool");
		b.Post("ButUpdate");
		Assert.Contains("修改成功", b.Html);
		b.Get("AddSchool.aspx");
		b.Post(Link(b, name, "修改"), target: true);
		b.Post("ButUpdateSehool");
		b.Post("ButUpdate", new() { ["TextUpdateName"] = name + "改", ["TextUpdateText"] = "新备注" });
		Assert.Contains("修改成功", b.Html);
		b.Get("AddSchool.aspx");
		Assert.Contains(name + "改", b.Html);
		b.Post(Link(b, name + "改", "删除"), target: true);
		// name is a prefix of the renamed name, so this check also proves the renamed row is gone.
		Assert.DoesNotContain(name, b.Html);
	}

	[Fact]
	public void SectionIsAddedAndDeleted()
	{
		var name = Browser.Unique("片区");
		var b = Admin("AddSchool.aspx");
		b.Post("LinkAdd", target: true);
		b.Post("ButAdd", new() { ["TextSubjects"] = name });
		Assert.Contains("添加成功", b.Html);
		Assert.Contains(name, b.Html);
		b.Post(Link(b, name, "删除"), target: true);
		Assert.DoesNotContain(name, b.Html);
	}

	[Fact]
	public void AddedManagerSignsInAndSeesTheMenuHisPowerAllows()
	{
		var name = Browser.Unique("m");
		// The manager is filed without power boxes 1 and 6.
		Assert.Contains("添加成功", AddManager(name, 1, 6));
		var m = new Browser();
		m.AdminLogin(name, "pw1");
		Assert.EndsWith("/admin/BackSystem.aspx", m.Url.AbsolutePath);
		m.Get("WebForm1.aspx");
		Assert.Equal("物业经理", m.Doc.GetElementById("LabCompetence").TextContent);
		Assert.Equal("故障类别", m.Doc.GetElementById("HyperLink1").TextContent);
		// The links for the withheld powers render with no text.
		Assert.Equal("", m.Doc.GetElementById("HyperLink2").TextContent);
		Assert.Equal("", m.Doc.GetElementById("HyperLink7").TextContent);
		// A manager's resident link goes to UserManagement.aspx, where the admin's goes to
		// Manager_UserManagement.aspx.
		Assert.Equal("UserManagement.aspx", m.Doc.GetElementById("HyperLink8").GetAttribute("href"));
		Assert.Null(m.Doc.GetElementById("Panel2"));
		// Clean up: the admin deletes the manager so later runs are not affected.
		var a = Admin("ManagerManagement.aspx");
		a.Post(Link(a, name, "删除"), target: true);
	}

	[Fact]
	public void ManagerIsChangedGivenANewPasswordAndDeleted()
	{
		var name = Browser.Unique("m");
		AddManager(name);
		var b = Admin("ManagerManagement.aspx");
		b.Post(Link(b, name, "修改"), target: true);
		b.Post("ButUpdate", new() { ["TextTrueName"] = "新名" + name });
		Assert.Contains("修改成功", b.Html);
		Assert.Contains("新名" + name, b.Html);
		b.Post("ButPwd", new() { ["TextPwd"] = "pw2" });
		Assert.Contains("密码已修改", b.Html);
		var m = new Browser();
		m.AdminLogin(name, "pw2");
		Assert.EndsWith("/admin/BackSystem.aspx", m.Url.AbsolutePath);
		b.Post(Link(b, name, "删除"), target: true);
		Assert.DoesNotContain(name, b.Html);
		// Once deleted, the manager can no longer sign in with the password that worked above.
		Assert.Contains("用户名与密码错误", new Browser().AdminLogin(name, "pw2"));
	}

	[Fact]
	public void ProvinceAndCityAreAddedRenamedAndDeleted()
	{
		var prov = Browser.Unique("省");
		var city = Browser.Unique("市");
		var b = Admin("TownManagement.aspx");
		b.Post("LinkAdd", target: true);
		b.Post("BuAdd", new() { ["TextAdd"] = prov });
		var u = Admin("UserAdd.aspx");
		// The new province has no cities yet. Choosing it on UserAdd.aspx must still load and must
		// leave the city list empty.
		u.Post("DropAdd1", new() { ["DropAdd1"] = u.Doc.QuerySelectorAll("#DropAdd1 option").First(o => o.TextContent == prov).GetAttribute("value") }, target: true);
		Assert.Equal(System.Net.HttpStatusCode.OK, u.Status);
		Assert.Empty(u.Doc.QuerySelectorAll("#DropAdd2 option"));
		// In this grid the province name is itself the link, so the same text serves as both the
		// row and the link.
		b.Post(Link(b, prov, prov), target: true);
		b.Post("ButAddC", new() { ["TextADDC"] = city });
		Assert.Contains("添加成功", b.Html);
		b.Post(Link(b, city, city), target: true);
		// Choosing a city opens its own rename and delete page.
		Assert.EndsWith("/admin/TownUpdateByDelete.aspx", b.Url.AbsolutePath);
		b.Post("ButUpdate", new() { ["TextTown"] = city + "改" });
		Assert.Contains("修改成功", b.Html);
		b.Get("TownManagement.aspx");
		b.Post(Link(b, prov, prov), target: true);
		Assert.Contains(city + "改", b.Html);
		b.Post(Link(b, city + "改", city + "改"), target: true);
		b.Post("ButDelete");
		Assert.Contains("删除成功", b.Html);
		b.Get("TownManagement.aspx");
		b.Post(Link(b, prov, prov), target: true);
		// city is a prefix of the renamed city, so its absence covers both names.
		Assert.DoesNotContain(city, b.Html);
		// The province's page is still open here, so the province itself is renamed and then
		// deleted.
		b.Post("ButUpdate", new() { ["TextUpdate"] = prov + "改" });
		Assert.Contains("修改成功", b.Html);
		b.Post("ButDelete");
		Assert.Contains("删除成功", b.Html);
		Assert.DoesNotContain(prov, b.Html);
	}

	[Fact]
	public void ResidentIsAddedEditedAndDeleted()
	{
		var name = Browser.Unique("住户");
		var b = Admin("UserAdd.aspx");
		// TextDorm1 and TextDorm2 are 3 and 201. The edit form later expects 201 back in
		// TextDorm2.
		b.Post("Btnadd", new() { ["TextName"] = name, ["TextDorm1"] = "3", ["TextDorm2"] = "201", ["TextBox1"] = "ID" + name, ["TextContact"] = "123" });
		Assert.Equal("添加成功", b.Doc.GetElementById("LaErr").TextContent);
		// A woman is filed; the form comes back with no sex ticked, and the next resident is filed from
		// it: stored as 1 (女), as the code stores any state without 男 ticked.
		string woman = Browser.Unique("女住户"), next = Browser.Unique("住户");
		b.Post("Btnadd", new() { ["TextName"] = woman, ["sex"] = "RadioWman", ["TextBox1"] = "ID" + woman });
		Assert.Null(b.Doc.QuerySelector("input[name=sex][checked]"));
		b.Post("Btnadd", new() { ["TextName"] = next, ["TextBox1"] = "ID" + next });
		Assert.Equal("添加成功", b.Doc.GetElementById("LaErr").TextContent);
		b.Post("ButNoAdd");
		Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
		b.Get("Manager_UserManagement.aspx");
		// FindRow pages through the grid, because the new resident may not be on the first page.
		Assert.True(FindRow(b, next));
		Assert.Contains(">女<", b.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(next)).InnerHtml);
		b.Get("Manager_UserManagement.aspx");
		Assert.True(FindRow(b, name));
		b.Post(Link(b, name, "修改"), target: true);
		Assert.Equal("201", b.Doc.GetElementById("TextDorm2").GetAttribute("value"));
		// After the PostExpired call, the plain save below must still go through.
		b.PostExpired("Btnadd");
		b.Post("Btnadd", new() { ["TextName"] = name + "改" });
		Assert.Contains("修改成功", b.Html);
		b.Get("Manager_UserManagement.aspx");
		Assert.True(FindRow(b, name + "改"));
		b.Post(Link(b, name + "改", "删除"), target: true);
		b.Get("Manager_UserManagement.aspx");
		// name is a prefix of the renamed resident, so false on every page proves the deletion.
		Assert.False(FindRow(b, name));
	}

	[Fact]
	public void BatchImportShowsItsOwnMessageWithoutAnExcelProviderAndCancels()
	{
		// admin/upload must not exist: with it the page gets as far as an OleDbConnection, whose
		// finalizer throws under Mono and ends fastcgi-mono-server.
		var b = Admin("BatchThanks.aspx");
		// The bytes are plain text, not a workbook, so the page must answer with its own message.
		b.Post("ButOk", file: ("File1", "residents.xls", Encoding.ASCII.GetBytes("not a sheet")));
		Assert.Contains("请正确的导入正确的Excel文件！", b.Html);
		b.Post("ButtNoOk");
		Assert.EndsWith("/admin/UserAdd.aspx", b.Url.AbsolutePath);
	}

	[Fact]
	public void NamesAlreadyUsedAreRefused()
	{
		var b = Admin("AddSchool.aspx");
		// Reads the text of the second cell in the grid's second row, which holds a community name
		// already in use, and tries to add it again.
		var school = b.Doc.QuerySelectorAll("#DataGrid1 tr").ElementAt(1).Children[1].TextContent;
		b.Post("ButAdd", new() { ["TextAdd"] = school });
		Assert.Contains("这个社区名称已经被人使用了", b.Html);
		// The test relies on the admin account already existing.
		Assert.Contains("这个用户名已经被人使用了", AddManager("admin"));
		b.Get("TownManagement.aspx");
		b.Post("LinkAdd", target: true);
		// The refusal test expects the province 福建 and its city 福州市 to be present already.
		b.Post("BuAdd", new() { ["TextAdd"] = "福建" });
		Assert.Contains("这个城市已经被添加过了", b.Html);
		b.Post(Link(b, "福建", "福建"), target: true);
		b.Post("ButAddC", new() { ["TextADDC"] = "福州市" });
		Assert.Contains("这个城市已经被人添加过了", b.Html);
	}

	[Fact]
	public void EmptyNamesAreRefused()
	{
		var b = Admin("AddSchool.aspx");
		b.Post("ButAdd", new() { ["TextAdd"] = "" });
		Assert.Contains("社区名称不能为空！", b.Html);
		b.Get("TownManagement.aspx");
		b.Post("LinkAdd", target: true);
		b.Post("BuAdd", new() { ["TextAdd"] = "" });
		Assert.Contains("添加时不能为空", b.Html);
		b.Get("AddSection.aspx");
		b.Post("ButAdd", new() { ["TextSubjects"] = "" });
		Assert.Contains("请选择社区并填写片区名称！", b.Html);
		Assert.Contains("用户名、密码和社区不能为空！", AddManager(""));
	}

	/// <summary>
	/// Each page is opened by a fresh browser that has never signed in.
	/// </summary>
	[Theory]
	[InlineData("WebForm1.aspx"), InlineData("AddSchool.aspx"), InlineData("AddSection.aspx"), InlineData("ManagerAdd.aspx")]
	[InlineData("ManagerManagement.aspx"), InlineData("TownManagement.aspx"), InlineData("UserAdd.aspx")]
	[InlineData("Manager_UserManagement.aspx"), InlineData("UserManagement.aspx"), InlineData("BatchThanks.aspx")]
	[InlineData("SchoolUpdate.aspx"), InlineData("TownUpdateByDelete.aspx"), InlineData("UserUpdate.aspx")]
	public void PagesRefuseWhenNotSignedIn(string page)
	{
		var b = new Browser();
		b.Get("admin/" + page);
		Assert.Contains("top.window.location='Man_Log.aspx'", b.Html);
		Assert.DoesNotContain("DataGrid1", b.Html);
	}
}
