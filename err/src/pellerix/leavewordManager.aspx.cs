/*
 * Lists comments grouped under their entries so they can be reviewed and deleted. DG binds the
 * outer grid with every comment for the administrator class, or only those for the user's Donly id
 * otherwise. As each outer row binds, ItemDataBound fills Label5 from the matching err record and
 * binds a nested grid of that row's comments. The delete command removes the checked nested
 * comments and then rebinds both grids.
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
	/// leavewordManager 的摘要说明。
	/// </summary>
	public class leavewordManager : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label LaErr;
		public err.cc.Bravenor_Comment comm=new err.cc.Bravenor_Comment();
		public err.cc.bravenor_err jayserr=new err.cc.bravenor_err();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
				DG();
		}
		public void DG()
		{
			// With no login class the user is sent to Man_Log.aspx; an exact match on 管理员 chooses
			// the full list over the filtered one.
			if (Session["adminClass"]!=null)
				if (Session["adminClass"].ToString()=="管理员")
				{
					DataGrid1.DataSource=comm.selectBravenor_Comment();
					DataGrid1.DataBind();
				}
				else
				{
					// If Donly is missing or not an integer, the exception is swallowed and the
					// grid stays unbound, so the page shows no rows.
					try
					{
						DataGrid1.DataSource=comm.sp_GetErr_ID(int.Parse(Session["Donly"].ToString()));
						DataGrid1.DataBind();
					}
					catch{}
				}
			else
				Response.Redirect("Man_Log.aspx");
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
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//如果是数据项被添加进数据列表，对其内部子控件数据查询显示
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				//以下为数据查询语句

				Label lb = (Label)e.Item.FindControl("Label1");
				// Label1 holds the row's id; it is parsed to an int for the err lookup and passed
				// as text to the comment query.
				Label lb2 = (Label)e.Item.FindControl("Label5");
				
				// Only the first returned row is read, for its other column.
				lb2.Text=jayserr.selectBravenor_errById(int.Parse(lb.Text)).Tables[0].Rows[0]["other"].ToString();
				DataGrid dg=(DataGrid)e.Item.FindControl("DataGrid2");
				dg.DataSource=comm.selectBravenor_Comment(lb.Text);
				dg.DataBind();
			}

		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid does not rebind itself when paging, so the new index is set first and DG
			// then reloads the data for that page.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DG();
		}

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="delete")
			{
				DataGrid dg = (DataGrid)e.Item.FindControl("DataGrid2");
				foreach(DataGridItem itemdg in dg.Items)
				{
					// Each nested row's first cell holds the comment id, which is passed to the
					// delete call when its box is checked.
					CheckBox cb=(CheckBox)itemdg.FindControl("CheckBox1");
					if(cb.Checked)
						comm.deleteBravenor_Comment(int.Parse(itemdg.Cells[0].Text));
				}
			// DG reloads the outer list so the deletion shows; the clicked row's nested grid is
			// then bound again from its Label1 id.
			DG(); 
				Label lb = (Label)e.Item.FindControl("Label1");
				dg.DataSource=comm.selectBravenor_Comment(lb.Text);
				dg.DataBind();

			}

		}

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// ItemCreated runs on every request, postbacks included, so the confirm handler is
				// attached each time; a false answer from confirm cancels the postback.
				Button btn=(Button)e.Item.FindControl("Button1");
				if(btn.Text=="删除")
					btn.Attributes.Add("onclick","return confirm('您确定要删除吗？')");
			}

		}
	}
}
