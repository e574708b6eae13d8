/*
 * Checks the admin sign-in page: it renders the user name, password and captcha image fields, the
 * captcha endpoint serves a JPEG, and a post is refused when its captcha is empty, wrong, or has
 * already been used once.
 */
namespace tests;

public class AdminLoginTests
{
	[Fact]
	public void SignInPageShowsTheForm()
	{
		var b = new Browser();
		b.Get("admin/Man_Log.aspx");
		Assert.NotNull(b.Doc.GetElementById("uidText"));
		Assert.NotNull(b.Doc.GetElementById("pwdText"));
		Assert.Equal("eimg.aspx", b.Doc.GetElementById("Image1").GetAttribute("src"));
	}

	[Fact]
	public void CaptchaIsAJpeg()
	{
		var bytes = new Browser().GetBytes("admin/eimg.aspx", out var type);
		Assert.Equal("image/jpeg", type.ToLowerInvariant());
		// Every JPEG starts with the start-of-image marker FF D8, so the first two bytes are
		// enough to confirm the image type.
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2).ToArray());
	}

	[Fact]
	public void WrongCaptchaIsRefused()
	{
		var b = new Browser();
		b.Get("admin/Man_Log.aspx");
		// No code has been set yet, so even a correct password with an empty captcha must be
		// refused.
		b.Post("BuLog", new() { ["uidText"] = "admin", ["pwdText"] = "123", ["iemg"] = "" });
		Assert.Contains("您的验证码输入错误！", b.Html);
		// The code is fixed at 1234, so the guess 9999 below is known to be wrong.
		b.SetCheckCode("1234");
		b.Post("BuLog", new() { ["uidText"] = "admin", ["pwdText"] = "123", ["iemg"] = "9999" });
		Assert.Contains("您的验证码输入错误！", b.Html);
		Assert.EndsWith("Man_Log.aspx", b.Url.AbsolutePath);
		// A code serves one try: after a wrong password it no longer passes.
		b.SetCheckCode("1234");
		b.Post("BuLog", new() { ["uidText"] = "admin", ["pwdText"] = "bad", ["iemg"] = "1234" });
		Assert.Contains("您输入的用户名与密码错误！", b.Html);
		b.Post("BuLog", new() { ["uidText"] = "admin", ["pwdText"] = "123", ["iemg"] = "1234" });
		Assert.Contains("您的验证码输入错误！", b.Html);
	}
}
