/*
 * Logs an administrator in. BuLog_Click compares the typed code with Session["CheckCode"], hashes
 * the password with EncryptPassword using MD5, and looks up bravenor_admin by username and hash
 * with a parameterized query. A match stores the eight session values the other pages check and
 * redirects to BackSystem.aspx. BuRemoval clears the form, and LinHome goes to the site index.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace err.renveRio
{
	/// <summary>
	/// Man_Log 的摘要说明。
	/// </summary>
	public class Man_Log : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button BuLog;
		protected System.Web.UI.WebControls.Button BuRemoval;
		protected System.Web.UI.WebControls.LinkButton LinHome;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlInputText Text1;
		protected System.Web.UI.WebControls.TextBox uidText;
		protected System.Web.UI.WebControls.TextBox pwdText;
		protected System.Web.UI.WebControls.TextBox iemg;
		protected System.Web.UI.WebControls.Image Image1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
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
			this.BuLog.Click += new System.EventHandler(this.BuLog_Click);
			this.BuRemoval.Click += new System.EventHandler(this.BuRemoval_Click);
			this.LinHome.Click += new System.EventHandler(this.LinHome_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		public err.cc.useDateTime use=new err.cc.useDateTime();
		private void BuLog_Click(object sender, System.EventArgs e)
		{
			object code=Session["CheckCode"];
			// The code is removed before the comparison, so each generated code serves one attempt
			// only, whether that attempt matches or not.
			Session.Remove("CheckCode");
			// The comparison is exact and case-sensitive; a missing code, as after the session
			// expires, always fails.
			if (code!=null && iemg.Text==code.ToString())
			{
			// Only the password is trimmed; the username is matched exactly as typed.
			string	pwd=err.GLOBAL.DB.EncryptPassword(pwdText.Text.Trim(),"MD5");

				SqlConnection conn=err.GLOBAL.DB.creatCon();
				DataSet ds=new DataSet();
				SqlDataAdapter a = new SqlDataAdapter("select * from bravenor_admin where username=@username and password=@password", conn);
				a.SelectCommand.Parameters.Add(new SqlParameter("@username", uidText.Text));
				a.SelectCommand.Parameters.Add(new SqlParameter("@password", pwd));
				a.Fill(ds);
				// Any number of matching rows counts as success, but only the first row's columns
				// are stored.
				if(ds.Tables[0].Rows.Count != 0)
				{
					Session["schoolname"]=ds.Tables[0].Rows[0]["schoolname"].ToString();
					Session["Subjects"]=ds.Tables[0].Rows[0]["Subjects"].ToString();
					Session["truename"]=ds.Tables[0].Rows[0]["truename"].ToString();
					Session["AdminID"]=ds.Tables[0].Rows[0]["id"].ToString();
					Session["power"]=ds.Tables[0].Rows[0]["power"].ToString();
					// The id key holds the typed username, while AdminID holds the table's id
					// column.
					Session["id"]=uidText.Text;
					Session["adminClass"]=ds.Tables[0].Rows[0]["adminClass"].ToString();
					Session["Donly"]=ds.Tables[0].Rows[0]["Donly"].ToString();
					Response.Redirect("BackSystem.aspx");
				}
				else
					Response.Write ("<script languge='javascript'>alert('您输入的用户名与密码错误！');</script>");
			}
			else
				Response.Write ("<script languge='javascript'>alert('您的验证码输入错误！');</script>");
		}

		private void BuRemoval_Click(object sender, System.EventArgs e)
		{
			// Clears the username, password and code boxes without touching the session.
			this.uidText.Text="";
			this.pwdText.Text="";
			this.iemg.Text="";
		}

		private void LinHome_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
	}
}
