/*
 * ASP.NET Web Forms page that lists the 15 newest news items and the 15 newest fault reports, the
 * latter each with its latest reply. Both grids are shown only when Session["name"] is set;
 * otherwise PnelIndex is shown instead. dg runs the two queries and binds the grids, after which
 * DataGrid2_ItemDataBound rewrites each fault row's link text. A row click puts that row's values
 * into session state and redirects to a detail page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.GLOBAL;
using err.cc;
using System.Data.SqlClient;

namespace err.galriVo
{
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label LabTime;
		bravenor_news jaysnews = new bravenor_news();
		public SqlConnection conCity = DB.creatCon();
		public DataSet ds = new DataSet();
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		protected System.Web.UI.WebControls.Panel panAnnouce;
		protected System.Web.UI.WebControls.Panel PanIndex;
		protected System.Web.UI.WebControls.Panel PnelIndex;

		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Binding happens only on the first request, so a row-command postback works on the
			// items the grids restore rather than on a fresh query.
			if(!IsPostBack)
				dg();
			// Visibility is set on every request, including postbacks, so the grids are bound even
			// for visitors without a name but stay hidden.
			if(Session["name"] == null)
			{
				PnelIndex.Visible = true;
				panAnnouce.Visible = false;
				DataGrid1.Visible = false;
				DataGrid2.Visible = false;
			}
			else
			{
				PnelIndex.Visible = false;
				panAnnouce.Visible = true;
				DataGrid1.Visible = true;
				DataGrid2.Visible = true;
			}
		}
		public void dg()
		{
			SqlConnection conn = DB.creatCon();
			//绑定新闻列表
			SqlDataAdapter dAdapter = new SqlDataAdapter("select top 15 ne.id,nes.type,title,addtime from bravenor_news ne inner join bravenor_news_type nes on(ne.typeid=nes.id) order by ne.id desc",conn);
			DataSet ds2 = new DataSet();
			dAdapter.Fill(ds2);
			DataGrid1.DataSource = ds2;
			DataGrid1.DataBind();

			//绑定故障
			DataSet ds4 = new DataSet();
			#region 绑定故障
			// The subquery takes the newest comment for each fault and prefixes it with the marker
			// that DataGrid2_ItemDataBound checks. ISNULL makes a fault with no comments yield an
			// empty FeedBack.
			string sqls = "select top 15 id,name,Title,ISNULL((select top 1 ('<BR> 最新回复："+
				"'+Username+'| '+cast(AddTime as char)) from Bravenor_Comment where Err_ID=bravenor_err.id "+
				"order by AddTime desc),'') as FeedBack,addtime "+
				"from bravenor_err "+
				" order by addtime "+
				" desc ";
			dAdapter = new SqlDataAdapter(sqls,conn);
			dAdapter.Fill(ds4);
			DataGrid2.DataSource = ds4;
			DataGrid2.DataBind();
			#endregion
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
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid2_ItemCommand);
			this.DataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid2_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 重绑定新闻显示
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (e.CommandName == "name")
			{
				// Cells[0] and the LinkButton2 control depend on the column layout in the page
				// markup.
				LinkButton linkurl = (LinkButton)e.Item.FindControl("LinkButton2");
				Session["News_type"] = linkurl.Text;
				Session["text"] = e.Item.Cells[0].Text;
				Response.Redirect("galriVo/newsshow.aspx");
			}
		}
		#endregion
		#region  项目绑定

		private void DataGrid2_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item 
				|| e.Item.ItemType==ListItemType.AlternatingItem)
			{
				LinkButton lbtnErrName=(LinkButton)e.Item.FindControl("lbtnErr");
				// Decoding before cutting counts an entity such as &amp; as one character. A
				// 25-character title becomes its first 20 plus "...".
				string title=HttpUtility.HtmlDecode(e.Item.Cells[4].Text);
				if(title.Length>20)
					title=title.Substring(0,20)+"...";
				lbtnErrName.Text=HttpUtility.HtmlEncode(title);
				string feedBack=e.Item.Cells[5].Text;
				string marker="<BR> 最新回复：";
				// The marker is kept as raw HTML so its <BR> breaks the line. The user name and
				// time after it are decoded and then re-encoded so they render as text.
				if(feedBack.StartsWith(marker, StringComparison.Ordinal))
					feedBack=marker+HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(feedBack.Substring(marker.Length)));
				else
					feedBack=HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(feedBack));
				// The blue reply text follows the already-encoded title inside the same link.
				lbtnErrName.Text+="<font color=blue>"+feedBack+"</font>";
				
				
			}	
		}
		#endregion
		#region  此页故障详细信息
		private void DataGrid2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (e.CommandName == "err")
			{
				// Response.Redirect(url) ends the current response, so nothing after it in this
				// handler runs.
				Session["errText"] = "index";
				Session["id"] = e.Item.Cells[0].Text;
				Response.Redirect("galriVo/myrepair_show.aspx");
			}
		}
		#endregion
	}
}
