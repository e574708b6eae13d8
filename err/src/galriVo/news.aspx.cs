/*
 * Lists news items, either of the one type named by the query string id or, when id is missing or
 * empty, the latest news. Page_Load binds DataGrid1 once per visit. Choosing an item in the grid
 * stores its number and type in Session and redirects to newsshow.aspx, which reads them from
 * there.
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
	/// news 的摘要说明。
	/// </summary>
	public class news : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		bravenor_news jaysnews = new bravenor_news();

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//没有类别时显示最新新闻
				if(Request.QueryString["id"]!=null && Request.QueryString["id"].ToString()!="")
				{
					// int.Parse accepts only a whole number, so a non-numeric id throws here.
					int typeid=int.Parse(Request.QueryString["id"].ToString());
					DataSet ds=jaysnews.selectBravenor_news_typeById(typeid);
					// For an unknown type, lblType keeps its text from the page markup, but the
					// grid is still bound to the news of that typeid.
					if(ds.Tables[0].Rows.Count!=0)
						lblType.Text=ds.Tables[0].Rows[0]["type"].ToString();
					DataGrid1.DataSource=jaysnews.selectBravenor_newsByTypeid(typeid);
				}
				else
				{
					lblType.Text="最新新闻";
					DataGrid1.DataSource=jaysnews.selectBravenor_newsByType();
				}
				DataGrid1.DataBind();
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
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//查看新闻，与首页相同
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (e.CommandName == "name")
			{
				// Cell 0 must hold the news number and cell 1 the type name, because newsshow.aspx
				// reads them from Session["text"] and Session["News_type"].
				Session["News_type"] = e.Item.Cells[1].Text;
				Session["text"] = e.Item.Cells[0].Text;
				Response.Redirect("newsshow.aspx");
			}
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
	}
}
