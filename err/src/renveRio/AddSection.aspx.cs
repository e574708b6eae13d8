/*
 * Lets a logged-in administrator add named sections under a community and delete them. Page_Load
 * first requires all eight admin Session keys; otherwise it alerts, sends the top window to
 * Man_Log.aspx and ends the response. On first load it fills DropSchool from bravenor_Only2 and
 * the grid from bravenor_Only. Adding and deleting both rebind the grid through
 * DataGridDataSource.
 */
namespace err.renveRio
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		AddSection 的摘要说明。
	/// </summary>
	public class AddSection : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropSchool;
		protected System.Web.UI.WebControls.TextBox TextSubjects;
		protected System.Web.UI.WebControls.Button ButAdd;
		protected System.Web.UI.WebControls.Button ButBack;
		protected System.Web.UI.WebControls.Label LaErr;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		public err.cc.bravenor_Only only=new err.cc.bravenor_Only();
		public err.cc.bravenor_Only2 Only2=new err.cc.bravenor_Only2();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Session check runs on every request, postbacks included, so a session that
			// expires between clicks leads to the login page.
			if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null )
			{
				if(!IsPostBack)
				{
					DropSchool.DataSource=Only2.selectBravenor_Only2();
					DropSchool.DataTextField="School";
					DropSchool.DataBind();
					DataGridDataSource();
				}
			}
			else
			{
				Response.Write("<script languge='javascript'>alert('对不起，您的操作已经过时，请重新登入');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
				// Response.End stops the request here, so no click or grid handler runs for an
				// expired session.
				Response.End();
			}
		}
		public void DataGridDataSource()
		{
			DataGrid1.DataSource=only.selectBravenor_Only();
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
			this.ButAdd.Click += new System.EventHandler(this.ButAdd_Click);
			this.ButBack.Click += new System.EventHandler(this.ButBack_Click);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ButAdd_Click(object sender, System.EventArgs e)
		{
			// The section is stored under the community's display text, not an id. A false result
			// from InsertBravenor_Only is reported as that community already having this section.
			if(TextSubjects.Text.Trim()=="" || DropSchool.SelectedItem==null)
				LaErr.Text="请选择社区并填写片区名称！";
			else if(only.InsertBravenor_Only(DropSchool.SelectedItem.Text,TextSubjects.Text.Trim()))
			{
				LaErr.Text="添加成功！";
				TextSubjects.Text="";
				DataGridDataSource();
			}
			else
				LaErr.Text="对不起！这个社区已经有这个片区了";
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 of the grid row must hold the numeric record id; the grid is rebound
			// afterwards so the deleted row disappears.
			only.deleteBravenor_Only(int.Parse(e.Item.Cells[0].Text));
			DataGridDataSource();
		}

		private void ButBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("AddSchool.aspx");
		}
	}
}
