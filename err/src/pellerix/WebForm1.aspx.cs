/*
 * Menu page for logged-in staff. Page_Load first checks that eight session keys are set. If they
 * are, the first request calls CompetenceDg, which points three links at either the "管理员" pages or
 * the regular pages. For the "物业经理" class, CompetenceDg also hides each menu entry whose flag in
 * the account's comma-separated power list is "0", and hides several fixed sections. If any key is
 * missing, the session is cleared and the top frame is sent to Man_Log.aspx. LinkButton1 logs out
 * by nulling the same keys and redirecting the same way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using err.GLOBAL;
using err.cc;

namespace err.pellerix
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabCompetence;
		protected System.Web.UI.WebControls.Label LabUser;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Image Image21;
		protected System.Web.UI.WebControls.HyperLink HyperLink13;
		protected System.Web.UI.WebControls.Image Image16;
		protected System.Web.UI.WebControls.HyperLink HyperLink12;
		protected System.Web.UI.WebControls.Image Image19;
		protected System.Web.UI.WebControls.HyperLink HyperLink14;
		protected System.Web.UI.WebControls.Image Image17;
		protected System.Web.UI.WebControls.HyperLink HyperLink11;
		protected System.Web.UI.WebControls.Image Image18;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image Image14;
		protected System.Web.UI.WebControls.HyperLink HyperLink10;
		protected System.Web.UI.WebControls.Image Image13;
		protected System.Web.UI.WebControls.HyperLink HyperLink9;
		protected System.Web.UI.WebControls.Image Image10;
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.Image Image11;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.Image Image12;
		protected System.Web.UI.WebControls.Image Image9;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.Image Image8;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.HyperLink Hyperlink15;
		protected System.Web.UI.WebControls.Image Image20;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.HtmlControls.HtmlTable Table14;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Image Image15;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlTable Table9;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Image Image22;
		protected System.Web.UI.WebControls.HyperLink Hyperlink16;
		protected System.Web.UI.WebControls.Image Image23;
		protected System.Web.UI.WebControls.HyperLink Hyperlink17;
		protected System.Web.UI.WebControls.Image Image24;
		protected System.Web.UI.WebControls.HyperLink Hyperlink18;
		/// <summary>
		/// Data object that CompetenceDg uses to load the logged-in account's row by Session["id"].
		/// A new instance is made with each page object, so each request gets its own.
		/// </summary>
		bravenor_admin admin=new bravenor_admin();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// All eight keys must be non-null. The same set is checked in CompetenceDg, nulled in
			// LinkButton1_Click and checked by UserUpdate, so adding a key means updating each of
			// these places.
			if(Session["schoolname"]!=null&&Session["Subjects"]!=null&&Session["truename"]!=null&&Session["AdminID"]!=null&&Session["power"]!=null &&Session["id"]!=null&&Session["adminClass"]!=null&&Session["Donly"]!=null)
			{
				// Link setup runs only on the first request; on postbacks the controls keep the
				// changed values through view state.
				if(!IsPostBack)
					CompetenceDg();
				// Returning the confirm result from onclick cancels the postback when the user
				// picks Cancel, so LinkButton1_Click runs only after the user confirms.
				LinkButton1.Attributes.Add("onclick","return confirm('你确定要退出吗？')");
			}
			else
			{
				// Clears every session key, not only the eight checked ones. Response.End then
				// stops the rest of the page from rendering after the alert and the login redirect
				// script.
				Session.Clear();
				Response.Write("<script languge='javascript'>alert('对不起，操作已过了时效');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
				Response.End();
			} 
		}

		/// <summary>
		/// Chooses the link targets by Session["adminClass"], applies the "物业经理" permission hiding,
		/// and finally shows the class and id in the two labels.
		/// </summary>
		public void CompetenceDg()
		{ 
			if(Session["schoolname"]!=null&&Session["Subjects"]!=null&&Session["truename"]!=null&&Session["AdminID"]!=null&&Session["power"]!=null &&Session["id"]!=null && Session["adminClass"]!=null&&Session["Donly"]!=null)
			{
				DataSet cObjDs=admin.selectBravenor_admin(Session["id"].ToString());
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
			}

			// This check sits outside the guard above and reads adminClass directly. Page_Load
			// calls CompetenceDg only after confirming that the key exists.
			if(Session["adminClass"].ToString()=="物业经理")
			{  
				DataSet cObjDs=admin.selectBravenor_admin(Session["id"].ToString());
				// Takes power from the first row of the lookup; if no row matches the id, Rows[0]
				// throws.
				string strPower=cObjDs.Tables[0].Rows[0]["power"].ToString();
				// The list is read by position and needs at least 11 entries (indexes 0 to 10).
				// Example: "1,0,1,1,1,1,1,1,1,1,1" clears HyperLink2 and hides Image3, leaving the
				// other ten entries visible.
				string []Str_Power=strPower.Split(',');
				// Only the exact text "0" hides an entry; any other value, including " 0" with a
				// leading space, keeps it.
				if(Str_Power[0].ToString()=="0")
				{
					HyperLink1.Text="";
					Image2.Visible=false;
				}
				if(Str_Power[1].ToString()=="0")
				{
					HyperLink2.Text="";
					Image3.Visible=false;
				}
				if(Str_Power[2].ToString()=="0")
				{
					HyperLink3.Text="";
					Image4.Visible=false;
				}
				if(Str_Power[3].ToString()=="0")
				{
					HyperLink4.Text="";
					Image8.Visible=false;
				}
				if(Str_Power[4].ToString()=="0")
				{
					HyperLink5.Text="";
					Image7.Visible=false;
				}
				if(Str_Power[5].ToString()=="0")
				{
					HyperLink6.Text="";
					Image6.Visible=false;
				}
				if(Str_Power[6].ToString()=="0")
				{
					HyperLink7.Text="";
					Image12.Visible=false;
				}
				if(Str_Power[7].ToString()=="0")
				{
					HyperLink8.Text="";
					Image11.Visible=false;
				}
				if(Str_Power[8].ToString()=="0")
				{
					HyperLink9.Text="";
					Image10.Visible=false;
				}
				if(Str_Power[9].ToString()=="0")
				{
					HyperLink10.Text="";
					Image13.Visible=false;
				}
				if(Str_Power[10].ToString()=="0")
				{
					Hyperlink15.Text="";
					Image20.Visible=false;
				}
				// These links, labels, images, panels and tables are hidden for this class no
				// matmatter what the power list says.
				HyperLink11.Text="";
				HyperLink14.Text="";
				HyperLink12.Text="";
				HyperLink13.Text="";
				Label1.Visible=false;
				Label2.Visible=false;
				Image18.Visible=false;
				Image17.Visible=false;
				Image19.Visible=false;
				Image16.Visible=false;
				Image14.Visible=false;
				Image15.Visible=false;
				Panel2.Visible=false;
				Table14.Visible=false;
				Table9.Visible=false;
				Panel3.Visible=false;
			}
			LabCompetence.Text=Session["adminClass"].ToString();
			LabUser.Text=Session["id"].ToString();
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Sets only the eight checked keys to null, so keys such as sex or dorm stay in the
		/// session. After the script moves the top frame to the login page, the next load of a
		/// guarded page takes its expired branch.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Session["schoolname"]=null;
			Session["Subjects"]=null;
			Session["truename"]=null;
			Session["AdminID"]=null;
			Session["power"]=null;
			Session["id"]=null;
			Session["adminClass"]=null;
		    Session["Donly"]=null;
			Response.Write("<script language='jscript'>");
			Response.Write("top.window.location='Man_Log.aspx';");
			Response.Write("</script>");
		}
	}
}
