// Drives the running site over HTTP as a browser does: a cookie jar for the session, and form posts
// that carry back every field of the page's form (__VIEWSTATE, __EVENTVALIDATION, inputs, lists, boxes).
using System.Net;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;

namespace tests;

public class Browser
{
	public static readonly string Root = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
	static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../err/web"));
	readonly HttpClient http;
	public string Html;
	public Uri Url;
	public IHtmlDocument Doc;
	public HttpStatusCode Status;

	public Browser()
	{
		http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromSeconds(120) };
	}

	// Posts the page in hand as it would be after its session expired (from a browser without cookies):
	// the page must stop at its sign-in script, running no handler and rendering nothing of itself.
	public void PostExpired(string button, Dictionary<string, string> fields = null, string script = "window.location='Man_Log.aspx'", bool target = false)
	{
		var expired = new Browser { Url = Url, Doc = Doc };
		expired.Post(button, fields, target);
		Assert.Contains(script, expired.Html);
		Assert.DoesNotContain("__VIEWSTATE", expired.Html);
		Assert.Equal(Url.AbsolutePath, expired.Url.AbsolutePath);
	}

	public string Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Root), url)));

	public byte[] GetBytes(string url, out string contentType)
	{
		var r = http.GetAsync(new Uri(new Uri(Root), url)).Result;
		contentType = r.Content.Headers.ContentType?.MediaType;
		return r.Content.ReadAsByteArrayAsync().Result;
	}

	// Posts the page's form as a browser would when the control named by button is clicked: a submit
	// button by its name, a LinkButton or AutoPostBack control by its postback target (target: true);
	// with a file, as a multipart upload.
	public string Post(string button, Dictionary<string, string> fields = null, bool target = false,
		(string field, string name, byte[] bytes) file = default)
	{
		var form = Doc.Forms[0];
		var data = new List<KeyValuePair<string, string>>();
		foreach (var el in form.Elements)
		{
			var name = el.GetAttribute("name");
			if (string.IsNullOrEmpty(name)) continue;
			switch (el)
			{
				case IHtmlInputElement i when i.Type is "checkbox" or "radio":
					if (i.IsChecked) data.Add(new(name, i.GetAttribute("value") ?? "on"));
					break;
				case IHtmlInputElement i when i.Type is "submit" or "image" or "button" or "reset":
					break;
				case IHtmlInputElement i:
					data.Add(new(name, i.GetAttribute("value") ?? ""));
					break;
				case IHtmlTextAreaElement t:
					data.Add(new(name, t.TextContent));
					break;
				case IHtmlSelectElement s:
					var o = s.Options.FirstOrDefault(x => x.HasAttribute("selected")) ?? s.Options.FirstOrDefault();
					if (o != null) data.Add(new(name, o.GetAttribute("value") ?? o.TextContent));
					break;
			}
		}
		foreach (var f in fields ?? new())
		{
			data.RemoveAll(x => x.Key == f.Key);
			if (f.Value != null) data.Add(new(f.Key, f.Value));
		}
		if (button != null)
		{
			data.RemoveAll(x => x.Key == "__EVENTTARGET");
			if (target) data.Add(new("__EVENTTARGET", button));
			else data.Add(new(button, "x"));
		}
		var action = form.GetAttribute("action");
		HttpContent content = new FormUrlEncodedContent(data);
		if (file.field != null)
		{
			var multipart = new MultipartFormDataContent();
			foreach (var d in data) multipart.Add(new StringContent(d.Value), d.Key);
			multipart.Add(new ByteArrayContent(file.bytes), file.field, file.name);
			content = multipart;
		}
		return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, string.IsNullOrEmpty(action) ? Url.AbsolutePath : action)) { Content = content });
	}

	string Send(HttpRequestMessage req)
	{
		var r = http.SendAsync(req).Result;
		Status = r.StatusCode;
		Url = r.RequestMessage.RequestUri;
		Html = Encoding.UTF8.GetString(r.Content.ReadAsByteArrayAsync().Result);
		Doc = new HtmlParser().ParseDocument(Html);
		return Html;
	}

	// The captcha can't be read by a test: a small page, added to the web root by the test run alone,
	// sets Session["CheckCode"] to the value the test chooses.
	public void SetCheckCode(string code)
	{
		var page = Path.Combine(WebRoot, "testcheckcode.aspx");
		if (!File.Exists(page))
			File.WriteAllText(page, "<%@ Page language=\"c#\" %><% Session[\"CheckCode\"] = Request.QueryString[\"v\"]; %>");
		http.GetAsync(new Uri(new Uri(Root), "testcheckcode.aspx?v=" + code)).Result.EnsureSuccessStatusCode();
	}

	// Signs in to the back office through the real Man_Log.aspx.
	public string AdminLogin(string user = "admin", string pwd = "123")
	{
		Get("admin/Man_Log.aspx");
		SetCheckCode("1234");
		return Post("BuLog", new() { ["uidText"] = user, ["pwdText"] = pwd, ["iemg"] = "1234" });
	}

	// A name no earlier run has used, for rows a test adds.
	public static string Unique(string prefix) => prefix + DateTime.Now.ToString("HHmmssfff");
}
