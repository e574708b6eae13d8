/*
 * Edits one dining room record. On first load it checks the admin session, keeps the query string
 * id in view state and fills the text boxes from the Bravenor_Diningroom row with that id. On
 * postback only the button handlers run: the edit button sends the trimmed fields, the posted
 * content1 value and the kept id to Dini.sp_EditDinigroom, then moves to Company_Manage.aspx on
 * success.
 */
using System;
using System.Data.SqlClient;

namespace err.pellerix
{
	public class edit_company : System.Web.UI.Page
	{	
		/// <summary>
		/// 要操作的记录id
		/// </summary>
		public static string code="";
		public SqlConnection conComany=GLOBAL.DB.creatCon();
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
		public string CC;

		public cc.Diningroom Dini=new cc.Diningroom();
		protected System.Web.UI.WebControls.TextBox txtLinkMan;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtQQ;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator revEmail;
		protected System.Web.UI.WebControls.TextBox txtJob;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.RangeValidator RVQQ;
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// All eight session keys must be present; any missing key is treated as not logged
				// in.
				if((Session["schoolname"]!=null) && (Session["Subjects"]!=null)&&(Session["truename"]!=null) && (Session["AdminID"]!=null ) && (Session["power"]!=null) && (Session["id"]!=null) && (Session["adminClass"]!=null) &&(Session["Donly"]!=null))
				{
				if(! IsPostBack)
				{
					// Runs on the first request only, so the id is also put in ViewState for
					// btnEdit_Click; a missing id throws here and ends at Myerr.aspx.
					code=Request.QueryString["id"].ToString();
					ViewState["code"]=code;
					InitData();
				}}
			else
			{
				Response.Write("<script languge='javascript'>alert('非法操作');</script>");
				Response.Write("<script language='jscript'>");
				// Moves the top window, not just this frame, to the login page.
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
				// Response.End raises ThreadAbortException, which is rethrown below so the general
				// catch does not replace this redirect with Myerr.aspx.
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
		protected override void OnInit(EventArgs e)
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
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void InitData()
		{		
			
			if(Request.QueryString["id"]!=null && Request.QueryString["id"].ToString()!="")
			{
				System.Data.DataSet ds=new System.Data.DataSet();
				// The id is parsed as a 64-bit integer before going into the quoted filter, e.g.
				// 0042 becomes id='42'; a non-numeric id throws FormatException, and no matching
				// row throws on Rows[0].
				SqlDataAdapter da=new SqlDataAdapter("select * from Bravenor_Diningroom where id='"+Convert.ToInt64(Request.QueryString["id"].ToString())+"'",conComany);
				da.Fill(ds);
			
				txtTitle.Text=ds.Tables[0].Rows[0]["Name"].ToString();
				txtLinkMan.Text=ds.Tables[0].Rows[0]["LinkMan"].ToString();
				txtEmail.Text=ds.Tables[0].Rows[0]["Email"].ToString();
				txtJob.Text=ds.Tables[0].Rows[0]["Job"].ToString();
				txtMobile.Text=ds.Tables[0].Rows[0]["Mobile"].ToString();
				txtPhone.Text=ds.Tables[0].Rows[0]["Phone"].ToString();
				txtQQ.Text=ds.Tables[0].Rows[0]["QQ"].ToString();
				CC=ds.Tables[0].Rows[0]["Deatail"].ToString();
				DataBind();
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Postbacks skip InitData, so the id comes back from view state.
			string recordId=Convert.ToString(ViewState["code"]);
			// content1 is read from the raw posted form rather than a server control; a false
			// result only shows an alert and stays on this page.
			if(Dini.sp_EditDinigroom(recordId,txtTitle.Text.Trim(),Request.Form["content1"],txtLinkMan.Text.Trim(),txtPhone.Text.Trim(),txtQQ.Text.Trim(),txtEmail.Text.Trim(),txtJob.Text.Trim(),txtMobile.Text.Trim(),false)==true)
			{
				Response.Write("<script languge='javascript'>alert('修改成功！');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("window.location='Company_Manage.aspx';");
				Response.Write("</script>");
			}
			else
				Response.Write("<script languge='javascript'>alert('修改失败！');</script>");
		}

		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Company_Manage.aspx");
		}
	}
}
