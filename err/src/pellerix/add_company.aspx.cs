/*
 * Adds a record through Dini.sp_AddDiningroom for a signed-in administrator, as a company or as a
 * dining room depending on the Flag query value. The Flag field does not survive between requests,
 * so Page_Load reads it again on every request. Page_Load runs before the click handlers that use
 * it. Flag "2" passes kind 2 and returns to Company_Manage.aspx; Flag "1" passes kind 1 and
 * returns to Diniroom_Manage.aspx; any other value makes both buttons do nothing.
 */
namespace err.pellerix
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;


	/// <summary>
	///		add_company 的摘要说明。
	/// </summary>
	public class add_company : System.Web.UI.Page
	{
		
		public err.cc.Diningroom Dini=new err.cc.Diningroom();
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtJob;
		protected System.Web.UI.WebControls.RegularExpressionValidator revEmail;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtQQ;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtLinkMan;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.Button btnAdd;
		private string Flag;
		protected System.Web.UI.WebControls.RangeValidator RVQQ;
		public string CC;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Requires the same eight session keys as the management pages; otherwise the top
				// window goes to Man_Log.aspx and the page ends.
				if (Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
				{
					
					Flag=Request.QueryString["Flag"];
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('非法操作');</script>");
					Response.Write("<script language='jscript'>");
					Response.Write("top.window.location='Man_Log.aspx';");
					Response.Write("</script>");
					Response.End();
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
				// The ThreadAbortException thrown by Response.End is passed on, so it does not
				// trigger the redirect to Myerr.aspx.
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
		
				if (Flag=="2")
				{
					// The description comes from the raw form field content1 rather than from a
					// server control; the last argument is false in both branches.
					if(Dini.sp_AddDiningroom(txtTitle.Text.Trim(),Request.Form["content1"],2,txtLinkMan.Text.Trim(),txtPhone.Text.Trim(),txtQQ.Text.Trim(),txtEmail.Text.Trim(),txtJob.Text.Trim(),txtMobile.Text.Trim(),false))
					{
						Response.Write("<script languge='javascript'>alert('企业新增成功！');</script>");
						// After a successful insert the boxes are emptied, and Page.DataBind
						// evaluates the page's binding expressions again so the form starts blank.
						txtTitle.Text=null;
						txtLinkMan.Text=null;
						txtPhone.Text=null;
						txtQQ.Text=null;
						txtEmail.Text=null;
						txtJob.Text=null;
						txtMobile.Text=null;
						CC="";
						DataBind();
					}
					else
						Response.Write("<script languge='javascript'>alert('企业新增失败！');</script>");
				}
			if (Flag=="1")
			{
				// Same steps as the Flag "2" branch, with kind 1 and the dining-room alerts.
				if(Dini.sp_AddDiningroom(txtTitle.Text.Trim(),Request.Form["content1"],1,txtLinkMan.Text.Trim(),txtPhone.Text.Trim(),txtQQ.Text.Trim(),txtEmail.Text.Trim(),txtJob.Text.Trim(),txtMobile.Text.Trim(),false))
				{
				Response.Write("<script languge='javascript'>alert('餐厅新增成功！');</script>");
				txtTitle.Text=null;
				txtLinkMan.Text=null;
				txtPhone.Text=null;
				txtQQ.Text=null;
				txtEmail.Text=null;
				txtJob.Text=null;
				txtMobile.Text=null;
				CC="";
				DataBind();
				}
				else
					Response.Write("<script languge='javascript'>alert('餐厅新增失败！');</script>");
			}
		}

		/// <summary>
		/// Returns to the list page that matches Flag.
		/// </summary>
		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			if(Flag=="2")
			{
				Response.Redirect("Company_Manage.aspx");
			}
			if(Flag=="1")
			{
				Response.Redirect("Diniroom_Manage.aspx");
			}
		}
	}
}
