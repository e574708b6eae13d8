/*
 * Shows one repair request, whose number is in Session["id"], together with its comments, and
 * offers the way back. On first load Page_Load reads the request row through bravenor_err into the
 * labels and binds the comment list from Bravenor_Comment to DataGrid1. Without Session["id"] it
 * writes a script that alerts and sends the browser to ../index.aspx. LinkButton1 returns to the
 * home page or to RepairMaster.aspx according to Session["errText"], and LinkButton3 goes to the
 * home page.
 */
namespace err.galriVo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using err.cc;

	/// <summary>
	/// myrepair_show 的摘要说明。
	/// </summary>
	public class myrepair_show : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblDorm;
		protected System.Web.UI.WebControls.Label lblErr;
		protected System.Web.UI.WebControls.Label lblBooking;
		protected System.Web.UI.WebControls.Label lblAddTime;
		protected System.Web.UI.WebControls.Label lblKey2;
		protected System.Web.UI.WebControls.Label lblOther;
		protected System.Web.UI.WebControls.Label lblAnswer;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		bravenor_err jayserr = new bravenor_err();
		Bravenor_Comment comment = new Bravenor_Comment();

		#region 页面加载
		/// <summary>
		/// The page fills the labels only on the first request; postbacks from the link buttons
		/// keep the label text through view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//报修编号在Session["id"]中
				if(Session["id"]!=null)
				{
					DataSet ds=jayserr.selectBravenor_errById(int.Parse(Session["id"].ToString()));
					DataRow row=ds.Tables[0].Rows[0];
					lblTitle.Text=HttpUtility.HtmlEncode(row["Title"].ToString());
					lblName.Text=HttpUtility.HtmlEncode(row["name"].ToString()+" "+row["truename"].ToString());
					lblDorm.Text=HttpUtility.HtmlEncode(row["dorm"].ToString());
					lblErr.Text=HttpUtility.HtmlEncode(row["err"].ToString());
					lblBooking.Text=HttpUtility.HtmlEncode(row["booking"].ToString());
					lblAddTime.Text=row["addtime"].ToString();
					// key2 must be a bit column: the cast to bool shows 是 for true and 否 for
					// false.
					lblKey2.Text=(bool)row["key2"]?"是":"否";
					lblOther.Text=row["other"].ToString();
					// key3 decides whether the answer is shown at all; when it is false the label
					// reads 暂无, whatever the answer column holds.
					lblAnswer.Text=(bool)row["key3"]?HttpUtility.HtmlEncode(row["answer"].ToString()):"暂无";
					// The comments are looked up by the request number as a string, while the
					// request itself is fetched by its parsed int.
					DataGrid1.DataSource=comment.selectBravenor_Comment(Session["id"].ToString());
					DataGrid1.DataBind();
					//登录后才能回复
					HyperLink1.Visible=Session["name"]!=null;
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('非法操作');window.location.href='../index.aspx'</script>");
				}
			}
		}
		#endregion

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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//返回来源：首页，或报修列表（Session["errText"]）
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// A missing errText or the value "index" sends the visitor to the home page. Any other
			// value is passed on as the errText query string, so that RepairMaster.aspx can show
			// the same list again.
			if(Session["errText"]==null || Session["errText"].ToString()=="index")
				Response.Redirect("../index.aspx");
			else
				Response.Redirect("RepairMaster.aspx?errText="+Session["errText"].ToString());
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
	}
}
