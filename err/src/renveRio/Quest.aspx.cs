/*
 * Builds a menu page whose links and panels depend on the user's role and a stored comma-separated
 * power string. On every request Page_Load checks that eight session keys exist; if any is
 * missing, it clears the session, shows an alert, sends the top window to Man_Log.aspx and ends
 * the response. On the first load, CompetenceDg reads the user's record, points three links at
 * role-specific pages, and for one role blanks the links whose flag is "0" and hides two panels.
 * Five buttons each toggle one panel, and LinkButton1 logs out.
 */
namespace err.renveRio
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using err.cc;

	public class Quest : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabCompetence;
		protected System.Web.UI.WebControls.Label LabUser;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.HyperLink HyperLink9;
		protected System.Web.UI.WebControls.HyperLink HyperLink10;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.Button Button5;
		protected System.Web.UI.WebControls.Panel Panel6;
		protected System.Web.UI.WebControls.HyperLink HyperLink11;
		protected System.Web.UI.WebControls.HyperLink HyperLink14;
		protected System.Web.UI.WebControls.HyperLink HyperLink12;
		protected System.Web.UI.WebControls.HyperLink HyperLink13;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		/// <summary>
		/// Data access object that CompetenceDg uses to fetch the current user's row by
		/// Session["id"].
		/// </summary>
		bravenor_admin admin = new bravenor_admin();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// All eight keys must be non-null, and a single missing key is treated as an expired
			// session.
			if (Session["schoolname"]!=null && Session["Subjects"]!=null && Session["truename"]!=null
				&& Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null
				&& Session["adminClass"]!=null && Session["Donly"]!=null)
			{
				// The role setup runs only on the initial request, so postbacks from the toggle
				// buttons do not repeat the database lookup.
				if(!IsPostBack)
					CompetenceDg();
				// If the user cancels the confirm dialog, the script returns false and the
				// postback is cancelled, so LinkButton1_Click runs only after the user confirms.
				LinkButton1.Attributes.Add("onclick","return confirm('你确定要退出吗？')"); 
			}
			else
			{
				Session.Clear();
				Response.Write("<script languge='javascript'>alert('对不起，操作已过了时效');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
				// Ending the response here stops the page before any control events or rendering
				// run.
				Response.End();
			}
		}

		public void CompetenceDg()
		{
			if (Session["schoolname"]!=null && Session["Subjects"]!=null && Session["truename"]!=null
				&& Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null
				&& Session["adminClass"]!=null && Session["Donly"]!=null)
			{
				// The code reads the first row of the first table, so the lookup must return at
				// least one row for this id.
				DataSet result=admin.selectBravenor_admin(Session["id"].ToString());  
				string strPer=result.Tables[0].Rows[0]["power"].ToString();
				// Each position in the power string is a flag for one link: index 0 maps to
				// HyperLink1 and index 9 maps to HyperLink10.
				string[] strPowerALL=strPer.Split(',');
				// Only the exact class "管理员" gets the Manager_ pages; every other class value gets
				// the plain pages.
				if(Session["adminClass"].ToString()=="管理员")
				{
					HyperLink2.NavigateUrl="Manager_err_manage.aspx";
					HyperLink6.NavigateUrl="Manager_namesManagement.aspx";
					HyperLink8.NavigateUrl="Manager_UserManagement.aspx";
				}
				else
				{
					HyperLink2.NavigateUrl="err_manage.aspx";
					HyperLink6.NavigateUrl="newsManagement.aspx";
					HyperLink8.NavigateUrl="UserManagement.aspx";
				}
				if(Session["adminClass"].ToString()=="物业经理")
				{
					// For example, power "1,0,1,1,1,1,1,1,1,1" blanks only HyperLink2's text. This
					// branch needs at least ten entries, ignores any extra ones, and treats only
					// an exact "0" as denied.
					if(strPowerALL[0].ToString()=="0")HyperLink1.Text="";
					if(strPowerALL[1].ToString()=="0")HyperLink2.Text="";
					if(strPowerALL[2].ToString()=="0")HyperLink3.Text="";
					if(strPowerALL[3].ToString()=="0")HyperLink4.Text="";
					if(strPowerALL[4].ToString()=="0")HyperLink5.Text="";
					if(strPowerALL[5].ToString()=="0")HyperLink6.Text="";
					if(strPowerALL[6].ToString()=="0")HyperLink7.Text="";
					if(strPowerALL[7].ToString()=="0")HyperLink8.Text="";
					if(strPowerALL[8].ToString()=="0")HyperLink9.Text="";
					if(strPowerALL[9].ToString()=="0")HyperLink10.Text="";
					// Along with hiding Panel5 and Panel6, disabling Button4 and Button5 keeps
					// their toggle handlers from showing those panels again for this role.
					Panel6.Enabled=false;
					Panel6.Visible=false;
					Panel5.Visible=false;
					Button4.Enabled=false;
					Button5.Enabled=false;
				}
				LabCompetence.Text=Session["adminClass"].ToString();
				LabUser.Text=Session["id"].ToString();
			}
			else
			{
				// Unlike Page_Load, this branch does not clear the session or end the response, so
				// the page still renders after the redirect script.
				Response.Write("<script languge='javascript'>alert('你已经很久没操作了！');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Each of the five button handlers flips the Visible flag of exactly one panel: Button1
		/// toggles Panel2, and so on up to Button5, which toggles Panel6.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(Panel2.Visible)
				Panel2.Visible=false;
			else
				Panel2.Visible=true;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(Panel3.Visible)
				Panel3.Visible=false;
			else
				Panel3.Visible=true;
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			if(Panel4.Visible)
				Panel4.Visible=false;
			else
				Panel4.Visible=true;
		}


		private void Button4_Click(object sender, System.EventArgs e)
		{
			if(Panel5.Visible)
				Panel5.Visible=false;
			else
				Panel5.Visible=true;
		}

		private void Button5_Click(object sender, System.EventArgs e)
		{
			if(Panel6.Visible)
				Panel6.Visible=false;
			else
				Panel6.Visible=true;
		}
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            // Clearing the session makes the next request fail Page_Load's key check.
            Session.Clear();
            Response.Write("<script language='jscript'>");
            Response.Write("top.window.location='Man_Log.aspx';");
            Response.Write("</script>");
        }

    }
}
