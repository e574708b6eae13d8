/*
 * Checks the two database installers up to the point where each starts its batch file: the web
 * installer posted through install.html, and installDB/example.sh run under bash. Both find their
 * files from Top and read the .bat each installer writes to check the osql command line built from
 * the entered values.
 */
using System.Diagnostics;

namespace tests;

// Both installers write a .bat that calls osql and then start it; Mono can't start a batch file,
// so each run stops at that step. These check all that comes before it.
public class SetupTests
{
	/// <summary>
	/// Four levels above the test binaries: the folder that holds err/web and installDB.
	/// </summary>
	internal static readonly string Top = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

	internal static string Run(string file, out int exit, params string[] args)
	{
		// Standard output is read asynchronously while standard error is read to its end, so
		// neither pipe can fill and block the child; the result is stdout followed by stderr.
		var p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true });
		var output = p.StandardOutput.ReadToEndAsync();
		var error = p.StandardError.ReadToEnd();
		p.WaitForExit();
		exit = p.ExitCode;
		return output.Result + error;
	}

	[Fact]
	public void WebInstallerWritesTheBatchForTheEnteredValues()
	{
		var b = new Browser();
		b.Get("install.html");
		var db = Browser.Unique("db");
		b.Post(null, new() { ["server"] = "127.0.0.1", ["uid"] = "sa", ["pwd"] = "p%w", ["dbname"] = db });
		// The run fails when it starts the batch, and the error page names Win32Exception.
		Assert.Contains("Win32Exception", b.Html);
		var bat = File.ReadAllText(Path.Combine(Top, "err/web/bxxt.bat"));
		// A % in the password is doubled to %% in the batch file so that cmd keeps it literal.
		Assert.Contains($"osql -U\"sa\" -P\"p%%w\" -S\"127.0.0.1\" -d\"{db}\" -i \"", bat);
		Assert.Contains("bxxt.sql\"", bat);
	}

	[Fact]
	public void InstallDbCreatesTheDatabaseAndWritesTheBatch()
	{
		// Lower-cased so the name matches how PostgreSQL stores it in pg_database.
		var db = Browser.Unique("setup").ToLowerInvariant();
		var target = Path.Combine(Path.GetTempPath(), db);
		var log = Run("bash", out var exit, $"{Top}/installDB/example.sh", target, db);
		Assert.NotEqual(0, exit);
		Assert.Contains("Access denied", log);
		Assert.Contains($"-S\"127.0.0.1\" -d\"{db}\" -i \"{target}/db.sql\"", File.ReadAllText(Path.Combine(target, "install.bat")));
		// The database must exist despite the failed run: psql prints 1 when pg_database holds the
		// name.
		var found = Run("su", out _, "postgres", "-c", $"psql -tAc \"select 1 from pg_database where datname='{db}'\"");
		Assert.Equal("1", found.Trim());
	}
}
