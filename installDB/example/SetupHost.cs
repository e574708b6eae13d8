// The setup host's part of an install, as a setup program does it for its custom action: the command line's
// /name=value pairs become the installer's context (Mono's installutil passes none), then Install runs,
// and a failed install is rolled back.
using System;
using System.Collections;
using System.Configuration.Install;

class SetupHost
{
	static int Main(string[] args)
	{
		installDB.installDB setup = new installDB.installDB();
		setup.Context = new InstallContext();
		foreach (string arg in args)
		{
			int eq = arg.IndexOf('=');
			setup.Context.Parameters[arg.Substring(1, eq - 1)] = arg.Substring(eq + 1);
		}
		Hashtable state = new Hashtable();
		try
		{
			setup.Install(state);
			setup.Commit(state);
			return 0;
		}
		catch (Exception e)
		{
			Console.WriteLine("安装失败，回滚: " + e.Message);
			setup.Rollback(state);
			return 1;
		}
	}
}
