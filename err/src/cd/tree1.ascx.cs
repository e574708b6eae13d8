/*
 * Shows either a login form or a signed-in view in a user control, depending on whether
 * Session["name"] is set. It also lists every row of bravenor_news_type in DataList2 and points
 * four fixed links at galriVo/RepairMaster.aspx. Page_Load binds the list and links only on the
 * first request, but sets panel visibility on every request. A login checks the MD5 hash of the
 * password through bbs_user, stores the name in the session and redirects to index.aspx. Logout
 * clears the session key and redirects the same way, so the next Page_Load shows the login form
 * again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using err.cc;
using err.GLOBAL;
namespace err.cd
{
	/// <summary>
	/// tree1 的摘要说明。
	/// </summary>
	public class tree1 : System.Web.UI.UserControl
	{
		/// <summary>
		/// Used only by btnLogin_Click to look up a user row by name and hashed password.
		/// </summary>
		private err.cc.bbs_user bbs = new err.cc.bbs_user();
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPwd;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.Panel PanLogin;
		protected System.Web.UI.WebControls.Panel PanErr;
		protected System.Web.UI.WebControls.Button btnReset;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperSelectBao;
		protected System.Web.UI.WebControls.HyperLink HyperSelectKey1;
		protected System.Web.UI.WebControls.HyperLink HyperSelectKey2;
		protected System.Web.UI.WebControls.HyperLink HyperSelectKey3;
		protected System.Web.UI.WebControls.HyperLink HyperBaoRecord;
		protected System.Web.UI.WebControls.HyperLink HyperADD;
		protected System.Web.UI.WebControls.HyperLink HyperSelect;
		protected System.Web.UI.WebControls.LinkButton LinkNOoK;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.Image Image8;
		protected System.Web.UI.WebControls.Image Image9;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.DataList DataList2;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Label LabName;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.HyperLink HyperMyBao;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Panel Panel2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// These run only on the first request; on postbacks the list and link targets are
				// not rebound here.
				TRdg();
				Treeview3BD();
			}
			// Page_Load runs before the button click handlers, so these panels reflect the session
			// as it was at the start of the request; login and logout both redirect, so their new
			// state shows on the next request.
			if(Session["name"]==null)
			{
				this.PanLogin.Visible=true;
				this.PanErr.Visible=false;
				this.DataList2.Visible=false;
				this.Panel1.Visible=false;
				this.Label3.Visible=false;
				this.Panel2.Visible=false;

			}
			else
			{
				this.Label3.Visible=true;
				this.Panel1.Visible=true;
				this.PanLogin.Visible=false;
				this.PanErr.Visible=true;
				this.DataList2.Visible=true;
				// Session["name"] is known to be non-null in this branch, so ToString cannot throw
				// here.
				Label2.Text = Session["name"].ToString();
				this.Panel2.Visible=true;

			}
			// When the user cancels the browser confirm, the click returns false and no postback
			// happens, so LinkNOoK_Click_1 runs only after the user confirms.
			LinkNOoK.Attributes.Add("onclick","return confirm('你确定要退出吗？')");
		}

		/// <summary>
		/// Loads every row of bravenor_news_type and binds it; DataBind raises ItemDataBound once
		/// per row, where DataList2_ItemDataBound_1 builds each row's link.
		/// </summary>
		public void TRdg()
		{
			DataSet ds = new DataSet();
			SqlConnection Conn=DB.creatCon();
			SqlDataAdapter adp= new SqlDataAdapter("select * from bravenor_news_type" , Conn);
			adp.Fill(ds);
			this.DataList2.DataSource = ds;
			this.DataList2.DataBind();
		}

		/// <summary>
		/// The four links differ only in the errText query value passed to the same page.
		/// </summary>
		public void Treeview3BD()
		{
			HyperSelectBao.NavigateUrl="galriVo/RepairMaster.aspx?errText=z";
			HyperSelectKey1.NavigateUrl="galriVo/RepairMaster.aspx?errText=y1";
			HyperSelectKey2.NavigateUrl="galriVo/RepairMaster.aspx?errText=c1";
			HyperSelectKey3.NavigateUrl="galriVo/RepairMaster.aspx?errText=w1";

		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and click handlers are
		/// attached before those events fire.
		/// </summary>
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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.LinkNOoK.Click += new System.EventHandler(this.LinkNOoK_Click_1);
			this.DataList2.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList2_ItemDataBound_1);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			this.txtUserName.Text = "" ;
			this.txtPwd.Text = "" ;
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			// The empty check uses the raw text while the hash uses the trimmed password, so a
			// password of only spaces passes this check and is hashed as an empty string.
			if(this.txtUserName.Text!="" && this.txtPwd.Text!="")
			{
				// The password is compared as an MD5 hash, while the user name is passed as typed,
				// without trimming.
				string userPwd=DB.EncryptPassword(txtPwd.Text.Trim(),"MD5");
				// Zero rows in the first table means no user matched both name and hash.
				if(bbs.selectBbs_userBynamePassword(txtUserName.Text,userPwd).Tables[0].Rows.Count==0)
				{
					Response.Write("<script languge='javascript'>alert('用户名或者密码错误');</script>");
					PanLogin.Visible=true;
					PanErr.Visible=false;
				}
				else
				{
					// Session["name"] is the only value Page_Load checks to decide which panels to
					// show.
					Session["name"] = txtUserName.Text ;
					this.PanLogin.Visible=false;
					this.PanErr.Visible=true;
					// Redirect ends this response, so the next request renders the signed-in
					// panels through Page_Load.
					Response.Redirect("index.aspx");
				}
			}
			else
				Response.Write("<script languge='javascript'>alert('请填写完整');</script>");
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Every DataList2 item template must contain HyperLink3 and Label1, otherwise FindControl
		/// returns null and this handler throws; a Label1 text of "3" gives galriVo/news.aspx?id=3.
		/// </summary>
		private void DataList2_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			HyperLink h = (HyperLink)e.Item.FindControl("HyperLink3");
			Label l=(Label)e.Item.FindControl("Label1");
			h.NavigateUrl="galriVo/news.aspx?id="+l.Text+"";

		}

		private void LinkNOoK_Click_1(object sender, System.EventArgs e)
		{
			// Setting the key to null makes Page_Load take the login branch after the redirect.
			this.Session["name"]=null;
			Response.Redirect("index.aspx");
		}


	}
}
