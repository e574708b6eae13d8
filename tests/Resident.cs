// A resident of the public site, for the tests of the public and the signed-in pages.
// Register: the back office first files the resident's ID number (admin/UserAdd.aspx), as
// galriVo/reg.aspx takes only ID numbers on file; then the form of reg.aspx is posted.
// SignIn: the sign-in box of tree1.ascx on the home page. Both return the page they end on.
namespace tests;

public static class Resident
{
	// The ID number Register files for a resident name.
	public static string IdNumber(string name) => "ID" + name;

	public static string Register(Browser b, string name, string pwd)
	{
		var admin = new Browser();
		admin.AdminLogin();
		admin.Get("/admin/UserAdd.aspx");
		admin.Post("Btnadd", new() { ["TextName"] = "住户" + name, ["TextBox1"] = IdNumber(name), ["TextDorm1"] = "1", ["TextDorm2"] = "101" });
		b.Get("/galriVo/reg.aspx");
		return b.Post("ButReg", new()
		{
			["TextUid"] = name, ["TextPwd"] = pwd, ["TextPwd2"] = pwd, ["TextEmail"] = name + "@x.cn",
			["TextName"] = "住户" + name, ["TextNumder"] = IdNumber(name), ["TextBox2"] = "1", ["TextBox3"] = "101"
		});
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
