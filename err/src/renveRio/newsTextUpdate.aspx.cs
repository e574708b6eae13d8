/*
 * Edits a news item's type, its title and its body, which is read from the posted form field
 * content1. On first load, after the eight-key Session check, it loads the row for
 * Session["newsID"], shows Session["newsName"] and binds the type list. Any exception other than
 * the thread abort from Response.End or Redirect sends the user to Myerr.aspx. Saving and
 * returning both lead to the list page that NewsList chooses by admin class.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

namespace err.renveRio
{
	/// <summary>
	/// newsTextUpdate 的摘要说明。
	/// </summary>
	public class newsTextUpdate : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabName;
		protected System.Web.UI.WebControls.DropDownList DropType;
		protected System.Web.UI.WebControls.TextBox TextTitle;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Button ButReturn;
		public string CC;
		public err.cc.bravenor_news news=new err.cc.bravenor_news();

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(Session["schoolname"]!=null && Session["Subjects"]!=null && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
				{
					if(!IsPostBack)
					{
						DataRow row=news.selectBravenor_newsById(Session["newsID"].ToString()).Tables[0].Rows[0];
						DropType.DataSource=news.sp_selectBravenor_news_type();
						LabName.Text=Session["newsName"].ToString();
						TextTitle.Text=row["title"].ToString();
						// CC is set before the page-wide DataBind call, which binds DropType and
						// evaluates the page's binding expressions.
						CC=row["content"].ToString();
						DataBind();
						// SelectedValue is set only after DataBind, because the list has no items
						// before that. A typeid missing from the list throws, and the catch turns
						// that into a redirect to Myerr.aspx.
						DropType.SelectedValue=row["typeid"].ToString();
					}
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('你已经很久没操作了！');</script>");
					Response.Write("<script language='jscript'>");
					Response.Write("top.window.location='Man_Log.aspx';");
					Response.Write("</script>");
					Response.End();
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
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
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.ButReturn.Click += new System.EventHandler(this.ButReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//新闻列表：管理员看全部，其他人看本区
		private string NewsList()
		{
			return Session["adminClass"].ToString()=="管理员"?"Manager_namesManagement.aspx":"newsManagement.aspx";
		}

		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			if(TextTitle.Text.Trim()!="")
			{
				// The type is passed as its display text. The body comes straight from the posted
				// field content1, not from a server control on this page.
				news.updateBravenor_news(Session["newsID"].ToString(),DropType.SelectedItem.Text,TextTitle.Text.Trim(),Request.Form["content1"]);
				Response.Write("<script languge='javascript'>alert('修改成功！');window.location='"+NewsList()+"';</script>");
			}
			else
				Response.Write("<script languge='javascript'>alert('标题不能为空！');</script>");
		}

		private void ButReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect(NewsList());
		}
	}
}
