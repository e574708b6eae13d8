/*
 * Shows one forum post with its current reply and saves an edited reply. Page_Load checks the
 * eight session keys that Man_Log stores at login. On the first request, TextDataSource copies the
 * post's name, content, id and answer from session into the form. ButOk_Click then writes the new
 * reply through froum.UpdateFroumByAnswer, using the id held in LabeID.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace err.pellerix
{
	/// <summary>
	/// FroumReply 的摘要说明。
	/// </summary>
	public class FroumReply : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextName;
		protected System.Web.UI.WebControls.TextBox TextFroum;
		protected System.Web.UI.WebControls.TextBox TextReply;
		protected System.Web.UI.WebControls.Button ButOk;
		protected System.Web.UI.WebControls.Button ButReturn;
		protected System.Web.UI.WebControls.Label LabeID;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label LaErr;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				// All eight keys must be present; if any is missing, the page shows an alert,
				// sends the top frame to Man_Log.aspx and ends the response.
				if (Session["schoolname"]!=null && Session["Subjects"]!=null && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
				{
					// Filling the form only on the first request keeps the user's edits in
					// TextReply from being overwritten on postback.
					if(!IsPostBack)
						TextDataSource();
				}
				else
				{
					Response.Write ("<script languge='javascript'>alert('非法操作');</script>");
					Response.Write ("<script language='jscript'>");
					Response.Write ("top.window.location='Man_Log.aspx';");
					Response.Write ("</script>");
					Response.End();
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
				// Response.End and Response.Redirect stop the request with ThreadAbortException,
				// so it is rethrown here instead of being turned into a redirect to Myerr.aspx by
				// the catch below.
				throw;
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
			}
		}
		public err.cc.froum froum=new err.cc.froum();
		public void TextDataSource()
		{
			if (Session["schoolname"]!=null && Session["Subjects"]!=null && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
			{
				TextName.Text=Session["name"].ToString();
				TextFroum.Text=Session["Content"].ToString();
				// LabeID carries the post id from the first load to the postback that saves the
				// reply, where ButOk_Click parses it as an int.
				LabeID.Text=Session["FroumId"].ToString();
				TextReply.Text=Session["Answer"].ToString();
			}
			else
			{
				Response.Write ("<script languge='javascript'>alert('你已经很久没操作了！');</script>");
				Response.Write ("<script language='jscript'>");
				Response.Write ("top.window.location='Man_Log.aspx';");
				Response.Write ("</script>");
			}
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
			this.ButOk.Click += new System.EventHandler(this.ButOk_Click);
			this.ButReturn.Click += new System.EventHandler(this.ButReturn_Click);
			this.Unload += new System.EventHandler(this.FroumReply_Unload);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ButOk_Click(object sender, System.EventArgs e)
		{
			// An empty reply is refused with an alert and nothing is saved; text made only of
			// spaces still passes this check.
			if (TextReply.Text!="")
			{
				froum.UpdateFroumByAnswer(int.Parse(LabeID.Text),TextReply.Text);
				// After the update succeeds, the user goes back to the forum list; the Return
				// button goes there without saving.
				Response.Redirect("FroumManagement.aspx");
			}
			else
				Response.Write ("<script languge='javascript'>alert('回复请填写完整！');</script>");
		}

		private void FroumReply_Unload(object sender, System.EventArgs e)
		{

		}

		private void ButReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("FroumManagement.aspx");
		}

	}
}
