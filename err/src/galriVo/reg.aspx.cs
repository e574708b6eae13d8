/*
 * Registers a resident account. On first load the province list is filled and 福建 is preselected.
 * CityBind and SchoolBind then fill the city and community lists in cascade, each depending on the
 * selections above it. Changing the province or the city rebinds only the lists below it.
 * ButReg_Click checks the form in a fixed order and stops at the first failure with an alert. Only
 * when every check passes does it call addbbs_user with the MD5 hash of the password.
 */
namespace err.galriVo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using err.cc;
	using err.GLOBAL;

	/// <summary>
	/// reg 的摘要说明。
	/// </summary>
	public class reg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextUid;
		protected System.Web.UI.WebControls.TextBox TextPwd;
		protected System.Web.UI.WebControls.TextBox TextPwd2;
		protected System.Web.UI.WebControls.RadioButton RadioMan;
		protected System.Web.UI.WebControls.RadioButton RadioWman;
		protected System.Web.UI.WebControls.TextBox TextEmail;
		protected System.Web.UI.WebControls.TextBox TextName;
		protected System.Web.UI.WebControls.TextBox TextNumder;
		protected System.Web.UI.WebControls.DropDownList DropProvince;
		protected System.Web.UI.WebControls.DropDownList DropCity;
		protected System.Web.UI.WebControls.DropDownList DropSchool;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button ButReg;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		public bbs_user user = new bbs_user();
		public bravenor_file file = new bravenor_file();
		public bravenor_Only2 only = new bravenor_Only2();
		bravenor_addone addone = new bravenor_addone();
		bravenor_addtwo addtwo = new bravenor_addtwo();

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				DropProvince.DataSource=addone.selectBravenor_addone();
				DropProvince.DataTextField="addone";
				DropProvince.DataBind();
				//默认福建、福州市
				ListItem item=DropProvince.Items.FindByText("福建");
				if(item!=null)
					DropProvince.SelectedIndex=DropProvince.Items.IndexOf(item);
				CityBind();
			}
		}
		#endregion

		//城市和社区
		private void CityBind()
		{
			// DropProvince has no DataValueField, so its SelectedValue is the province text
			// itself; the same holds for DropCity and DropSchool.
			DropCity.DataSource=addtwo.selectBravenor_addtwoByProvince(DropProvince.SelectedValue);
			DropCity.DataTextField="addtwo";
			DropCity.DataBind();
			ListItem item=DropCity.Items.FindByText("福州市");
			if(item!=null)
				DropCity.SelectedIndex=DropCity.Items.IndexOf(item);
			// SchoolBind must follow, because the community list depends on both the province and
			// the newly bound city.
			SchoolBind();
		}

		private void SchoolBind()
		{
			// When no community matches, DropSchool stays empty and its SelectedValue is "", so
			// ButReg_Click refuses the form.
			DropSchool.DataSource=only.selectBravenor_Only2BySchoolOrCity(DropProvince.SelectedValue,DropCity.SelectedValue);
			DropSchool.DataTextField="School";
			DropSchool.DataBind();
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
			this.DropProvince.SelectedIndexChanged += new System.EventHandler(this.DropProvince_SelectedIndexChanged);
			this.DropCity.SelectedIndexChanged += new System.EventHandler(this.DropCity_SelectedIndexChanged);
			this.ButReg.Click += new System.EventHandler(this.ButReg_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void DropProvince_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CityBind();
		}

		private void DropCity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SchoolBind();
		}

		#region 注册
		/// <summary>
		/// The checks run in this order: form completeness, matching passwords, whether the e-mail
		/// is already used, whether the ID number is on the resident file, and whether that number
		/// already has an account. A false result from addbbs_user is then reported as a user name
		/// already taken.
		/// </summary>
		private void ButReg_Click(object sender, System.EventArgs e)
		{
			string uid=TextUid.Text.Trim();
			string email=TextEmail.Text.Trim();
			string number=TextNumder.Text.Trim();
			// Emptiness is checked on the trimmed password, and the two entries are compared as
			// typed, but the hash is made from the trimmed text. The male radio button stores sex
			// 0 and anything else stores 1. The two address boxes are joined with '#'; for
			// example, "3" and "201" become "3#201".
			if(uid==""||TextPwd.Text.Trim()==""||email==""||TextName.Text.Trim()==""||number==""||DropSchool.SelectedValue=="")
				Response.Write("<script languge='javascript'>alert('请填写完整');</script>");
			else if(TextPwd.Text!=TextPwd2.Text)
				Response.Write("<script languge='javascript'>alert('两次输入的密码不一致');</script>");
			else if(user.selectbbs_userByEmail(email))
				Response.Write("<script languge='javascript'>alert('该邮箱已被注册');</script>");
			else if(!file.selectjays_fileByjays_schoolid(number))
				Response.Write("<script languge='javascript'>alert('证件号码不在住户档案中，请与物业联系');</script>");
			else if(user.selectBbs_userByBravenor_schoolid(number).Tables[0].Rows.Count>0)
				Response.Write("<script languge='javascript'>alert('该证件号码已被注册');</script>");
			else if(user.addbbs_user(uid,DB.EncryptPassword(TextPwd.Text.Trim(),"MD5"),RadioMan.Checked?0:1,email,TextName.Text.Trim(),number,DropSchool.SelectedValue,TextBox2.Text+"#"+TextBox3.Text,DropProvince.SelectedValue,DropCity.SelectedValue))
				Response.Write("<script languge='javascript'>alert('注册成功，请登录');window.location.href='../index.aspx'</script>");
			else
				Response.Write("<script languge='javascript'>alert('用户名已被使用');</script>");
		}
		#endregion

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
	}
}
