/*
 * Creates an administrator account after the same eight-key Session check as the other admin
 * pages. Page_Load binds DropSchool once, with the community id as each item's value. ButAdd_Click
 * rejects an empty user name, password or community and any user name already in use. It then
 * stores the MD5 hash of the password, the class text, the power flags, the current time, and the
 * community's name and id.
 */
namespace err.renveRio
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		ManagerAdd 的摘要说明。
	/// </summary>
	public class ManagerAdd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextUserName;
		protected System.Web.UI.WebControls.TextBox TextPwd;
		protected System.Web.UI.WebControls.TextBox TextTrueName;
		protected System.Web.UI.WebControls.DropDownList DropClass;
		protected System.Web.UI.WebControls.DropDownList DropSchool;
		protected System.Web.UI.WebControls.CheckBoxList CheckPower;
		protected System.Web.UI.WebControls.Button ButAdd;
		protected System.Web.UI.WebControls.Button ButBack;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// power 是菜单各项的标志，按 CheckPower 的顺序用逗号连接，选中为 1，否则为 0。
		/// </summary>
		private void ButAdd_Click(object sender, System.EventArgs e)
		{
			if(TextUserName.Text.Trim()=="" || TextPwd.Text.Trim()=="" || DropSchool.SelectedItem==null)
				LaErr.Text="用户名、密码和社区不能为空！";
			else if(admin.selectBravenor_adminByUsername(TextUserName.Text.Trim()).Tables[0].Rows.Count>0)
				LaErr.Text="对不起！这个用户名已经被人使用了";
			else
			{
				string power="";
				foreach(ListItem item in CheckPower.Items)
					power+=(power==""?"":",")+(item.Selected?"1":"0");
				// The community id comes from the id value field set in Page_Load, so int.Parse
				// depends on it being numeric. The real name is stored untrimmed, unlike the user
				// name and password.
				admin.InsertBravenor_admin(TextUserName.Text.Trim(),err.GLOBAL.DB.EncryptPassword(TextPwd.Text.Trim(),"MD5"),DropClass.SelectedItem.Text,power,DateTime.Now,TextTrueName.Text,DropSchool.SelectedItem.Text,int.Parse(DropSchool.SelectedValue));
				LaErr.Text="添加成功！";
				TextUserName.Text="";
				TextTrueName.Text="";
			}
		}

		private void ButBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("ManagerManagement.aspx");
		}
	}
}
