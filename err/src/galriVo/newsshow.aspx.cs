/*
 * Shows one news item whose number is in Session["text"], as news.aspx and the home page leave it.
 * Page_Load fills the labels once from the row that bravenor_news returns. It takes the type name
 * from Session["News_type"] and points HyperLink1 at the news.aspx list for the item's own typeid.
 * Without a number it alerts and sends the browser to ../index.aspx.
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
	/// newsshow 的摘要说明。
	/// </summary>
	public class newsshow : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblAddman;
		protected System.Web.UI.WebControls.Label lblAddtime;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		bravenor_news jaysnews = new bravenor_news();

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//首页或新闻列表把新闻编号放在Session["text"]中
				if(Session["text"]!=null)
				{
					DataSet ds=jaysnews.selectBravenor_newsById(Session["text"].ToString());
					// The type name comes from Session, not from the news row, so a missing value
					// shows an empty type instead of failing.
					lblType.Text=Session["News_type"]==null?"":Session["News_type"].ToString();
					lblTitle.Text=ds.Tables[0].Rows[0]["title"].ToString();
					lblAddman.Text=ds.Tables[0].Rows[0]["addman"].ToString();
					lblAddtime.Text=ds.Tables[0].Rows[0]["addtime"].ToString();
					lblContent.Text=ds.Tables[0].Rows[0]["content"].ToString();
					// Example: a row with typeid 3 links to news.aspx?id=3, the list of that type.
					HyperLink1.NavigateUrl="news.aspx?id="+ds.Tables[0].Rows[0]["typeid"].ToString();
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
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
	}
}
