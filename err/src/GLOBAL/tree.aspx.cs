/*
 * Runs a side menu page with two jobs: it lists news categories as links, and it shows a login
 * panel or a signed-in panel depending on whether Session["name"] is set. On the first request it
 * binds the categories and sets four search links. Logging in and logging out both change the
 * session and then reload the top window at ../index.aspx.
 */
namespace err.GLOBAL
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient ;
using System.Data.OleDb;
	/// <summary>
	///		tree 的摘要说明。
	/// </summary>
	public class tree : System.Web.UI.Page
	{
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
		protected System.Web.UI.WebControls.HyperLink HyperMyBao;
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
		/// <summary>
		/// User data object that btnLogin_Click uses to look up a name and hashed password.
		/// </summary>
		err.cc.bbs_user bbs=new err.cc.bbs_user();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; on postbacks the DataList and links are
			// restored from view state.
			if (!this.IsPostBack)
			{
				TRdg();
              Treeview3BD();
			}
		
			
			// Page_Load runs before the click handlers, so on a login or logout postback these
			// panels reflect the old session; the handlers then set the panels themselves or
			// reload the window.
			if (Session["name"]==null)
			{
				PanLogin.Visible =true;
				PanErr.Visible=false;
			}
			else
			{
				PanLogin.Visible =false;
				PanErr.Visible =true;
				Label2.Text = Session["name"].ToString();
			}
			// If the confirm returns false, the LinkButton's postback is cancelled, so
			// LinkNOoK_Click_1 runs only when the user accepts.
			LinkNOoK.Attributes.Add("onclick","return confirm('你确定要退出吗？')");
		}

		/// <summary>
		/// Loads every bravenor_news_type row into DataList2; DataList2_ItemDataBound_1 then turns
		/// each row into a link.
		/// </summary>
		public void TRdg()
		{
			DataSet ds = new DataSet();
			SqlConnection conn = DB.creatCon(); 
			SqlDataAdapter Adapter=new SqlDataAdapter("select * from bravenor_news_type",conn);
			Adapter.Fill(ds);
			DataList2.DataSource=ds;
			DataList2.DataBind();
		}

		/// <summary>
		/// The four links point at the same RepairMaster.aspx page and differ only in their errText
		/// query value.
		/// </summary>
		public void Treeview3BD()
		{
			HyperSelectBao.NavigateUrl="../galriVo/RepairMaster.aspx?errText=z";
			HyperSelectKey1.NavigateUrl="../galriVo/RepairMaster.aspx?errText=y1";
			HyperSelectKey2.NavigateUrl="../galriVo/RepairMaster.aspx?errText=c1";
			HyperSelectKey3.NavigateUrl="../galriVo/RepairMaster.aspx?errText=w1";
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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.DataList2.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList2_ItemDataBound_1);
			this.DataList2.SelectedIndexChanged += new System.EventHandler(this.DataList2_SelectedIndexChanged);
			this.LinkNOoK.Click += new System.EventHandler(this.LinkNOoK_Click_1);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			txtUserName.Text="";
			txtPwd.Text="";
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{

			// Both boxes must be non-empty; otherwise only the fill-in alert is written.
			if(txtUserName.Text!="" &&txtPwd.Text!="")
			{
				// The stored password is compared as a hash, so the trimmed input is hashed with
				// MD5 first; the user name is passed untrimmed.
				string pss = DB.EncryptPassword(txtPwd.Text.Trim(), "MD5");
	
				if(bbs.selectBbs_userBynamePassword(txtUserName.Text,pss).Tables[0].Rows.Count==0)
				{
					Response.Write("<script languge='javascript'>alert('用户名或者密码错误');</script>");
					PanLogin.Visible =true;
					PanErr.Visible=false;
				}
				else
				{
					// Page_Load checks Session["name"] on later requests to decide which panel to
					// show.
					Session["name"] = txtUserName.Text;
					PanLogin.Visible =false;
					PanErr.Visible =true;
					Response.Write("<script language='jscript'>");
					// Navigating top rather than this window reloads the whole frame set, not just
					// the menu frame.
					Response.Write("top.window.location='../index.aspx';");
					Response.Write("</script>");
				}


			}
			else
				Response.Write("<script languge='javascript'>alert('请填写完整');</script>");

		}



		private void Button1_Click(object sender, System.EventArgs e)
		{
			
		}

		private void LinkUpdate_Click(object sender, System.EventArgs e)
		{
			
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
		}

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
		}

		private void DataList2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void DataList2_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			HyperLink hl1= (HyperLink)e.Item.FindControl("HyperLink3");
			Label L1 = (Label)e.Item.FindControl("Label1");
			
			hl1.Target="mainFrame";
			
			hl1.NavigateUrl="../galriVo/news.aspx?id="+L1.Text+"";

		}

		/// <summary>
		/// Runs for each bound DataList2 item: the text of the template's Label1 becomes the id
		/// query value of HyperLink3, and the link opens in the mainFrame frame.
		/// </summary>
		private void DataList2_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			
						HyperLink hl1= (HyperLink)e.Item.FindControl("HyperLink3");
						Label L1 = (Label)e.Item.FindControl("Label1");
			
						hl1.Target="mainFrame";
			
						hl1.NavigateUrl="../galriVo/news.aspx?id="+L1.Text+"";
		}

		private void LinkNOoK_Click_1(object sender, System.EventArgs e)
		{
			// Clear removes every session value, including name, so the reloaded menu shows the
			// login panel.
			Session.Clear();
			Response.Write("<script language='jscript'>");
			Response.Write("top.window.location='../index.aspx';");
			Response.Write("</script>");
		}
	}
}
