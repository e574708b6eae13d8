/*
 * Installs the site's database from posted form values (server, database, user, password, site
 * address). Page_Load writes a batch file that runs osql with bxxt.sql against that database and
 * then deletes itself. It runs that file hidden, waits for it to exit, and only then calls
 * HaveData. HaveData queries bravenor_addone to decide whether the install succeeded. On success
 * it links to the site, tries to delete install.html and install.aspx, and prints the connection
 * string when it differs from the "conn" app setting. On failure it shows warnings and the
 * connection string.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace err
{
	/// <summary>
	/// install 的摘要说明。
	/// </summary>
	public class install:System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.WebControls.HyperLink HLRestart;
		/// <summary>
		/// Full path of the batch file, set in Page_Load before it is written and run.
		/// </summary>
		private string path;
		protected System.Web.UI.WebControls.HyperLink HLReturn;
		/// <summary>
		/// Prepended directly to "index.aspx" for the restart link, so it needs its own trailing
		/// slash.
		/// </summary>
		private string SitePath;
		/// <summary>
		/// Built from the posted values; HaveData both connects with it and compares it with the
		/// "conn" app setting.
		/// </summary>
		private string ConnString;
		protected System.Web.UI.WebControls.Label lblDelInstall;
		protected System.Web.UI.WebControls.Label lblInstall1;
		protected System.Web.UI.WebControls.Label lblWarrant;
		protected System.Web.UI.WebControls.Label lblLogin;
		protected System.Web.UI.WebControls.Label lblAnnounce;
		/// <summary>
		/// Result of HaveData's check; it picks the success or failure messages.
		/// </summary>
		private bool Val;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.lblAnnounce.Visible = true ;
			this.HLRestart.Attributes.Add("onClick", "javascript:{if(confirm('确认修改了web.config的键值吗？如果没修改将无法打开站点.')){window.location.href('');return true;}return false;}");
			// Request.Form returns null for a field that was not posted, and ToString then throws,
			// so all five fields must be present.
			SitePath = Request.Form["bbsaddress"].ToString();
			string	ServerName		= Request.Form["server"].ToString(),
					DBUserID		= Request.Form["uid"].ToString(),
					DatabaseName	= Request.Form["dbname"].ToString(),
					DBPassword		= Request.Form["pwd"].ToString();
			string strDBName		= DatabaseName;
			string strUserID		= DBUserID;
			string strPassword		= DBPassword;
			string strServerPath	= Server.MapPath("");
			string strScriptPath	= Server.MapPath("bxxt.sql");
			
			path = strServerPath + @"\bxxt.bat";
			string FileName = path;
			// For example, server "db1", database "shop", user "sa" and password "x" give
			// "server=db1;database=shop;uid=sa;pwd=x;", with the values inserted as posted.
			this.ConnString = @"server=" + ServerName +                //server=数据库服务器 
				@";database=" + DatabaseName + 
				@";uid=" + DBUserID + 
				@";pwd=" + DBPassword +
				@";";
			// The order matters: the batch file must exist before run starts it, and run blocks
			// until osql finishes, so HaveData sees the result of the script.
			UpdateBatFile(FileName,ServerName,strUserID,strPassword,strDBName,strScriptPath);
			run(FileName);
			this.HaveData();
		}
		private void HaveData()
		{
			// Val starts true and is set false only in the catch, so a run where every pass
			// succeeds with a count of 0 still ends as true.
			Val=true;

			// The "conn" app setting must exist, otherwise ToString throws before any check runs.
			string conn = System.Configuration.ConfigurationSettings.AppSettings["conn"].ToString();
			
			SqlConnection Conn					= new SqlConnection();
			Conn.ConnectionString				= ConnString;
			SqlCommand Command					= new SqlCommand();
			Command.Connection					= Conn;
			SqlTransaction myTrans				= null;

			//允许失败SQL语句执行100次
			for (int i=0; i<100; i++)
			{
				// Each pass opens the connection, runs the query and closes it in finally. A count
				// above 0 breaks out at once. Otherwise the loop runs all 100 passes, and Val ends
				// false only if some pass threw and no later pass found a count above 0.
				try
				{
					Conn.Open();
					myTrans							= Conn.BeginTransaction();
					Command.Transaction				= myTrans;
					Command.CommandText				= "SELECT top 1 *  FROM bravenor_addone";  

					// ExecuteScalar returns the first column of the first row; with no rows
					// Convert.ToInt32(null) gives 0, and a DBNull or non-numeric value throws into
					// the catch.
					int count						= Convert.ToInt32(Command.ExecuteScalar());

					if (count>0)
					{
						 Val						= true;
						// Breaking skips the Commit, but the finally still closes the connection.
						break;
					}
					myTrans.Commit();
				}
				catch
				{
					try
					{
						// If Open or BeginTransaction threw, myTrans may be null or left over from
						// an earlier pass, so any error from Rollback is swallowed.
						myTrans.Rollback();
					}
					catch
					{
					}
					Val							= false;

				}
				finally
                {
					Conn.Close();
				}
			}
			if (Val)
			{
				this.lblAnnounce.Visible=true;
				Response.Write("→ 表、存储过程、视图已创建到空数据库存中<br><br>");
				this.HLRestart.Visible=true;
				this.HLRestart.NavigateUrl=this.SitePath+"index.aspx";
				// The return value is ignored; DelFile sets its own labels for success or failure.
				this.DelFile();
				// Both strings are trimmed before comparing, so only differences in content, not
				// surrounding spaces, trigger the manual web.config instructions.
				if(ConnString.Trim()!=conn.Trim())
				{
					
					Response.Write("请用记事本打开Web.Config，按你填写的如下值手动配置好它<br><br>");
					Response.Write(Server.HtmlEncode(ConnString));
				}
			}
			// When the strings differ, this branch writes the connection string three times: twice
			// inside the checks and once unconditionally below; when they match, it is written
			// once.
			if(!Val)
			{
				this.lblInstall1.Visible=true;
				this.lblDelInstall.Visible=true;
				if(ConnString.Trim()!=conn.Trim())
				{
					
					Response.Write("请用记事本打开Web.Config，按你填写的如下值手动配置好它<br><br>");
					Response.Write(Server.HtmlEncode(ConnString));
				}
				Response.Write("对不起！表、存储过程、视图已创建到空数据库存中，请确认数据库服务器是否打开!<br><br>");
				if(ConnString.Trim()!=conn.Trim())
				{
					
					Response.Write("请用记事本打开Web.Config，按你填写的如下值手动配置好它<br><br>");
					Response.Write(Server.HtmlEncode(ConnString));
				}

				// These texts are set without calling DelFile, since deletion is not attempted
				// after a failed install.
				lblDelInstall.Text = "→  删除install.html失败，请在项目安装成功后务必手动删除，否则会被他人执行并危及数据";
				lblInstall1.Text = "→  删除install.aspx失败，请在项目安装成功后务必手动删除，否则会被他人执行并危及数据";				

				Response.Write(Server.HtmlEncode(ConnString));
				this.HLReturn.Visible=true;
			}
		}

		/// <summary>
		/// 更新bat文件的值
		/// </summary>
		private void UpdateBatFile(string FileName, 
			string ServerName, 
			string UserID, 
			string Password, 
			string DBName,
			string ScriptPath)
			
		{
			// false overwrites any earlier file; Encoding.Default writes in the system ANSI code
			// page used by cmd.
			StreamWriter sw = new StreamWriter(FileName,false,Encoding.Default,1024);
			
			// Placeholder {4} is the server, so argument order differs from index order; every
			// value is quoted through BatArg, for example user sa becomes -U"sa".
			sw.WriteLine(string.Format("osql -U{0} -P{1} -S{4} -d{2} -i {3}", BatArg(UserID), BatArg(Password), BatArg(DBName), BatArg(ScriptPath), BatArg(ServerName)));
			// %0 代表当前的bat文件名称，del是删除该文件
			sw.WriteLine("del %0");
			 
			// 强制将缓冲区的内容输出到文件中
			sw.Flush();
			 
			// 关闭StreamWriter
			sw.Close();
		}

		/// <summary>
		/// 将值作为bat文件中的一个带引号的参数
		/// </summary>
		private static string BatArg(string value)
		{
			// Null becomes an empty quoted argument. Double quotes and line breaks are removed so
			// a value stays one quoted argument on one line, and % is doubled so cmd keeps it
			// literal: a%b becomes "a%%b".
			string s = value == null ? "" : value;
			s = s.Replace("\"", "").Replace("\r", "").Replace("\n", "").Replace("%", "%%");
			return "\"" + s + "\"";
		}

		/// <summary>
		/// Deletes only when both files exist; if either is missing nothing is deleted, no label
		/// changes and false is returned.
		/// </summary>
		private bool DelFile()
		{
			bool del=false;
			string serverpath=Server.MapPath("");
			string filehtml=serverpath+"\\install.html";
			string fileaspx=serverpath+"\\install.aspx";
			try
			{
				if(System.IO.File.Exists(filehtml)&&System.IO.File.Exists(fileaspx))
				{
					System.IO.File.Delete(filehtml);
					System.IO.File.Delete(fileaspx);
					del=true;
					this.lblDelInstall.Visible=true;
					this.lblInstall1.Visible=true;
					this.lblLogin.Visible = true;
					
					lblDelInstall.Text = "→  删除install.html成功";
					lblInstall1.Text = "→  删除install.aspx成功";
					lblLogin.Text = "后台管理员帐号 admin,密码 123 .请及时修改密码！";
				}
			}
			catch
			{
				// Guards the label updates so a failure here cannot escape DelFile.
				try
				{
					this.lblDelInstall.Visible=true;
					this.lblInstall1.Visible=true;
					this.lblWarrant.Visible=true;
					lblDelInstall.Text = "→  删除install.html失败，请项目安装成功后务必手动删除，否则会被他人执行并危及数据";
					lblInstall1.Text = "→  删除install.aspx失败，请项目安装成功后务必手动删除，否则会被他人执行并危及数据";
					lblWarrant.Text = "→ 对这个文件夹的权限设置有限制，不能删除这两个文件";

				}
				catch
				{
				}
				del=false;
			}
			return del;
		}
		/// <summary>
		/// Starts the batch file with a hidden window and blocks with no timeout until it exits;
		/// the exit code is not read.
		/// </summary>
		private void run(string FileName)
		{
			Process p=new Process();
			p.StartInfo.FileName=FileName;
			p.StartInfo.WindowStyle=ProcessWindowStyle.Hidden;
			p.Start();
			p.WaitForExit();
			p.Close();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so Page_Load is attached before the Load
		/// event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
