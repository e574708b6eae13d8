// A resident of the public site, for the tests of the public and the signed-in pages.
// Register: the back office first files the resident's ID number (admin/UserAdd.aspx), as
// galriVo/reg.aspx takes only ID numbers on file; then the form of reg.aspx is posted.
// SignIn: the sign-in box of tree1.ascx on the home page. Both return the page they end on.
namespace tests;

public static class Resident
{
	public const string Pwd = "pw123";

	// The ID number Register files for a resident name.
	public static string IdNumber(string name) => "ID" + name;

	public static string Register(Browser b, string name, string pwd, string room = "101")
	{
		var admin = new Browser();
		admin.AdminLogin();
		admin.Get("/admin/UserAdd.aspx");
		admin.Post("Btnadd", new() { ["TextName"] = "住户" + name, ["TextBox1"] = IdNumber(name), ["TextDorm1"] = "1", ["TextDorm2"] = room });
		b.Get("/galriVo/reg.aspx");
		return b.Post("ButReg", new()
		{
			["TextUid"] = name, ["TextPwd"] = pwd, ["TextPwd2"] = pwd, ["TextEmail"] = name + "@x.cn",
			["TextName"] = "住户" + name, ["TextNumder"] = IdNumber(name), ["TextBox2"] = "1", ["TextBox3"] = room
		});
	}

	// A new resident (dorm 1#room), registered and signed in.
	public static Browser SignedIn(out string name, string room = "101")
	{
		var b = new Browser();
		name = Browser.Unique("r");
		Register(b, name, Pwd, room);
		SignIn(b, name, Pwd);
		return b;
	}

	// Files a repair request with the first fault kind through galriVo/myrepair.aspx.
	public static void File(Browser b, string title)
	{
		b.Get("/galriVo/myrepair.aspx");
		var box = b.Doc.QuerySelector("input[type=checkbox]");
		b.Post(null, new()
		{
			["ImageButton1.x"] = "5", ["ImageButton1.y"] = "5", [box.GetAttribute("name")] = box.GetAttribute("value"),
			["ddlmonth"] = "5", ["ddlday"] = "20", ["ddlshi"] = "9", ["TextBox1"] = title, ["content1"] = "水管坏了"
		});
		Assert.Contains("报修添加成功！", b.Html);
	}

	public static string SignIn(Browser b, string name, string pwd)
	{
		b.Get("/index.aspx");
		return b.Post(Field(b, "btnLogin"), new() { [Field(b, "txtUserName")] = name, [Field(b, "txtPwd")] = pwd });
	}

	// The posted name of a control inside the user control (its ID behind the control's prefix).
	public static string Field(Browser b, string id) =>
		b.Doc.QuerySelectorAll("input").Select(e => e.GetAttribute("name") ?? "").First(n => n == id || n.EndsWith("$" + id) || n.EndsWith(":" + id));
}
