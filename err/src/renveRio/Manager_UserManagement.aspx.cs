/*
 * Lists resident records from bravenor_file, with paging, deletion and a hand-off for editing.
 * After the eight-key Session check, DataGridDataSource shows every record to the class 管理员 and
 * only the admin's own community to anyone else. The first load, paging and deletion all rebind
 * through it. The update command copies the row's cells into Session and redirects to
 * UserUpdate.aspx.
 */
namespace err.renveRio
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		Manager_UserManagement 的摘要说明。
	/// </summary>
	public class Manager_UserManagement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		public err.cc.bravenor_file file=new err.cc.bravenor_file();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null )
			{
				if(!IsPostBack)
					DataGridDataSource();
			}
			else
			{
				Response.Write("<script languge='javascript'>alert('对不起，您的操作已经过时，请重新登入');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
				Response.End();
			}
		}
		public void DataGridDataSource()//意义：管理员看所有社区的住户，其他人看本社区的住户（UserManagement.aspx）
		{
			if(Session["adminClass"].ToString()=="管理员")
				DataGrid1.DataSource=file.selectBravenor_fileByQuan();
			else
				DataGrid1.DataSource=file.selectBravenor_fileBySchool(Session["schoolname"].ToString());
			DataGrid1.DataBind();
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
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 修改：把这一行交给 UserUpdate.aspx，它从 Session 读出住户的各项（姓名和社区在 truename、schoolname 里）。
		/// </summary>
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="update")
			{
				Session["UserId"]=e.Item.Cells[0].Text;
				// Session["truename"] and Session["schoolname"] are also keys of the login check
				// and of the community filter in DataGridDataSource. After this command they hold
				// the resident's values instead of the admin's.
				Session["truename"]=e.Item.Cells[1].Text;
				Session["schoolname"]=e.Item.Cells[2].Text;
				Session["dorm"]=e.Item.Cells[4].Text;
				Session["sex"]=e.Item.Cells[5].Text;
				Session["bravenor_add1"]=e.Item.Cells[6].Text;
				Session["bravenor_add2"]=e.Item.Cells[7].Text;
				Session["contact"]=e.Item.Cells[8].Text;
				// An empty grid cell renders as &nbsp;, which is removed here so an empty master
				// value reaches UserUpdate.aspx as "".
				Session["master"]=e.Item.Cells[9].Text.Replace("&nbsp;","");
				Response.Redirect("UserUpdate.aspx");
			}
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			file.deleteBravenor_fileById(int.Parse(e.Item.Cells[0].Text));
			// Going back to page 0 keeps CurrentPageIndex in range when the deletion has shortened
			// the list.
			DataGrid1.CurrentPageIndex=0;
			DataGridDataSource();
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DataGridDataSource();
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are changed; the header and footer keep their text. A sex of 0 shows
			// as 男 and any other value as 女, which matches reg.aspx storing 0 for the male button.
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
				e.Item.Cells[5].Text=e.Item.Cells[5].Text=="0"?"男":"女";
		}
	}
}
