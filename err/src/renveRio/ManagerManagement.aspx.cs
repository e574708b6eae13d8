/*
 * Lists administrators and edits one of them in Panel1. After the eight-key Session check, the
 * first load binds DropSchool, with the community id as each item's value, and binds the grid. The
 * grid's update command loads the chosen administrator by user name into Panel1 and keeps its id
 * in LabId, which ButUpdate_Click and ButPwd_Click later read. The delete command removes an
 * administrator by the id in cell 0 and hides the panel. ButNoOk only hides the panel, and ButAdd
 * goes to ManagerAdd.aspx.
 */
namespace err.renveRio
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		ManagerManagement 的摘要说明。
	/// </summary>
	public class ManagerManagement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label LabId;
		protected System.Web.UI.WebControls.Label LabName;
		protected System.Web.UI.WebControls.TextBox TextTrueName;
		protected System.Web.UI.WebControls.DropDownList DropSchool;
		protected System.Web.UI.WebControls.CheckBoxList CheckPower;
		protected System.Web.UI.WebControls.TextBox TextPwd;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Button ButPwd;
		protected System.Web.UI.WebControls.Button ButNoOk;
		protected System.Web.UI.WebControls.Button ButAdd;
		protected System.Web.UI.WebControls.Label LaErr;

		public err.cc.bravenor_admin admin=new err.cc.bravenor_admin();
		public err.cc.bravenor_Only2 Only2=new err.cc.bravenor_Only2();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null )
			{
				if(!IsPostBack)
				{
					DropSchool.DataSource=Only2.selectBravenor_Only2();
					DropSchool.DataTextField="School";
					DropSchool.DataValueField="id";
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
				Response.End();
			}
		}
		public void DataGridDataSource()
		{
			DataGrid1.DataSource=admin.selectBravenor_adminQ();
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
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.ButPwd.Click += new System.EventHandler(this.ButPwd_Click);
			this.ButNoOk.Click += new System.EventHandler(this.ButNoOk_Click);
			this.ButAdd.Click += new System.EventHandler(this.ButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 修改：把这个管理员的姓名、社区和权限标志（power 的第 i 项对应 CheckPower 的第 i 项）填进 Panel1。
		/// </summary>
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="update")
			{
				// Cell 1 must hold the user name. Looking it up gives the full row, with id, Donly
				// and power, which the grid cells need not show.
				DataRow row=admin.selectBravenor_adminByUsername(e.Item.Cells[1].Text).Tables[0].Rows[0];
				LabId.Text=row["id"].ToString();
				LabName.Text=row["username"].ToString();
				TextTrueName.Text=row["truename"].ToString();
				// ClearSelection comes first, because a DropDownList throws when it renders with
				// more than one item selected.
				DropSchool.ClearSelection();
				// Donly is matched against the community ids bound in Page_Load. An unknown id
				// leaves nothing selected, so the list shows its first item.
				ListItem school=DropSchool.Items.FindByValue(row["Donly"].ToString());
				if(school!=null)
					school.Selected=true;
				string[] power=row["power"].ToString().Split(',');
				for(int i=0;i<CheckPower.Items.Count;i++)
					CheckPower.Items[i].Selected=(i<power.Length && power[i]=="1");
				LaErr.Text="";
				Panel1.Visible=true;
			}
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			admin.deleteBravenor_admin(int.Parse(e.Item.Cells[0].Text));
			// The panel is hidden because LabId may still hold the id of an administrator who was
			// just deleted.
			Panel1.Visible=false;
			DataGridDataSource();
		}

		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			string power="";
			foreach(ListItem item in CheckPower.Items)
				power+=(power==""?"":",")+(item.Selected?"1":"0");
			// LabId keeps its text across postbacks through view state, so this handler needs an
			// earlier update command to have filled it. The flag string is built exactly as in
			// ManagerAdd.aspx.
			admin.UpdateBravenor_admin(int.Parse(LabId.Text),power,TextTrueName.Text,DropSchool.SelectedItem.Text,int.Parse(DropSchool.SelectedValue));
			LaErr.Text="修改成功！";
			DataGridDataSource();
		}

		private void ButPwd_Click(object sender, System.EventArgs e)
		{
			if(TextPwd.Text.Trim()=="")
				LaErr.Text="新密码不能为空！";
			else
			{
				// Only the password is changed, hashed the same way as when the account is created
				// in ManagerAdd.aspx.
				admin.UpdateBravenor_adminByPassword(int.Parse(LabId.Text),err.GLOBAL.DB.EncryptPassword(TextPwd.Text.Trim(),"MD5"));
				LaErr.Text="密码已修改！";
			}
		}

		private void ButNoOk_Click(object sender, System.EventArgs e)
		{
			Panel1.Visible=false;
			LaErr.Text="";
		}

		private void ButAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("ManagerAdd.aspx");
		}
	}
}
