/*
 * Manages a two-level list of provinces and their cities. DataList1 shows all provinces. Clicking
 * one fills TextUpdate, id and id2 and shows Panel1 for rename or delete, and Panel3 with that
 * province's cities in DataList2 and a box for adding one. Panel2 adds a new province. These
 * labels and panels carry the current selection across postbacks, and every handler that changes
 * data clears or rebinds them. Clicking a city stores its name, its id and the province id in
 * session, then redirects to TownUpdateByDelete.aspx for editing. Page_Load applies the same
 * eight-key session check as the other pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;
using err.GLOBAL;
namespace err.renveRio
{
	/// <summary>
	/// TownManagement 的摘要说明。
	/// </summary>
	public class TownManagement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextUpdate;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label id;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.TextBox TextAdd;
		protected System.Web.UI.WebControls.Button BuAdd;
		protected System.Web.UI.WebControls.Button ButNoOk1;
		protected System.Web.UI.WebControls.LinkButton LinkAdd;
		protected System.Web.UI.WebControls.Button ButDelete;
		protected System.Web.UI.WebControls.Button ButOnOk;
		protected System.Web.UI.WebControls.Label Lblerr;
		protected System.Web.UI.WebControls.Label Lblerr1;
		protected System.Web.UI.WebControls.DataList DataList2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.TextBox TextADDC;
		protected System.Web.UI.WebControls.Button ButAddC;
		protected System.Web.UI.WebControls.Label id2;
		protected System.Web.UI.WebControls.Label Laberr;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DataList DataList1; 
		protected System.Web.UI.WebControls.Panel Panel4;
        /// <summary>
        /// Every handler queries through this object afresh; nothing is cached between requests
        /// except the Session["town"] DataSet.
        /// </summary>
        public Town town = new Town();


		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Response.End runs outside the try, so its ThreadAbortException is not caught and
			// turned into a redirect to Myerr.aspx.
			bool signedIn = true;
			
			try
			{
                if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null
                    && Session["adminClass"] != null && Session["Donly"] != null)
                {
                    // The province list is bound only on the first load. Handlers that change
                    // provinces call DataListDataSource themselves so the list reflects the
                    // change.
                    if (!IsPostBack)
                    {
                        DataListDataSource();
                    }
                }
                else
                {
                    signedIn = false;

                    Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                    Response.Write("<script language='jscript'>");
                    Response.Write("top.window.location='Man_Log.aspx';");
                    Response.Write("</script>");
                }
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
			}
			// Clicking delete first asks the browser to confirm. Cancelling returns false, so no
			// postback happens.
			this.ButDelete.Attributes.Add("onclick","return confirm('你确定删除吗？')");
			if (!signedIn)
			{
				Response.End();
			}
		}
		public void DataListDataSource()
		{
			this.DataList1.DataSource=this.town.selectBravenor_addone();
			this.DataList1.DataBind();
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
			this.LinkAdd.Click += new System.EventHandler(this.LinkAdd_Click);
			this.BuAdd.Click += new System.EventHandler(this.BuAdd_Click);
			this.ButNoOk1.Click += new System.EventHandler(this.ButNoOk1_Click);
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.ButDelete.Click += new System.EventHandler(this.ButDelete_Click);
			this.ButOnOk.Click += new System.EventHandler(this.ButOnOk_Click);
			this.DataList1.ItemCommand+=new DataListCommandEventHandler(this.DataList1_ItemCommand);
			this.ButAddC.Click += new System.EventHandler(this.ButAddC_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.DataList2.ItemCommand+=new DataListCommandEventHandler(this.DataList2_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Opens the rename panel and the city panel for the province that was clicked. Its cities
		/// are kept in Session["town"], and id2 gets the province id for new cities.
		/// </summary>
		private void DataList1_ItemCommand(object source,DataListCommandEventArgs e)
		{
			 

			// FindControl returns null if the item template lacks these ids, and reading .Text
			// would then throw. Nothing here catches that.
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkProvince");
			TextUpdate.Text=lb.Text;

			Label lb2=(Label) e.Item.FindControl("LaId");
			id.Text=lb2.Text;
			
			Session["town"]=this.town.selectBravenor_addtwoByAddone(lb.Text);
			DataList2.DataSource=(DataSet)Session["town"];
			DataList2.DataBind();
			Panel1.Visible=true;
			id2.Text=lb2.Text;
			Panel3.Visible=true;

			

		}

		/// <summary>
		/// Deletes only when a row matches both the selected id and the text in the box. For
		/// example, if province 3 is named A and the user edits the box to B, the lookup for (3,
		/// "B") finds no row and the error label is shown instead.
		/// </summary>
		private void ButDelete_Click(object sender, System.EventArgs e)
		{
			if(TextUpdate.Text!="")
			{
				if(this.town.selectBravenor_addoneByAddoneArId(int.Parse(id.Text),TextUpdate.Text).Tables[0].Rows.Count!=0)
				{
					this.town.DeleteBravenor_addone(int.Parse(id.Text));
					this.Panel1.Visible=false;
					this.id.Text="";
					this.TextUpdate.Text="";
					this.DataListDataSource();
					Panel3.Visible=false;
					id2.Text="";
					Laberr.Text="";
					Response.Write("<script languge='javascript'>alert('删除成功！');</script>");
				}
				else
				{
					Lblerr.Visible=true;
					Lblerr.Text="删除时，请不要手动修改";
				}
				
			}

		}

		/// <summary>
		/// The clash check looks up by name alone and does not exclude this id. Any row returned
		/// for the new name therefore blocks the rename.
		/// </summary>
		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			if(this.TextUpdate.Text!="")
			{
				DataSet ds= this.town.selectBravenor_addoneByAddone(this.TextUpdate.Text);
				if((ds.Tables[0].Rows.Count)==0)
				{
					this.town.updateBravenor_addone(int.Parse(this.id.Text),this.TextUpdate.Text);
					this.Lblerr.Visible=false;
					this.DataListDataSource();
					// The city panel closes after a rename, while the rename panel stays open.
					Response.Write("<script languge='javascript'>alert('修改成功！');</script>");
					Panel3.Visible=false;
					id2.Text="";
					Laberr.Text="";
					
				}
				else
				{
					this.Lblerr.Text="这个地区已经存在，请用另一个名字";
					this.Lblerr.Visible=true;
				}
			}
			
		}

		/// <summary>
		/// Opening the add-province panel closes the city panel and clears the province id used
		/// when adding cities.
		/// </summary>
		private void LinkAdd_Click(object sender, System.EventArgs e)
		{
			this.Panel2.Visible=true;
			this.Panel3.Visible=false;
			this.id2.Text="";
		}

		private void ButNoOk1_Click(object sender, System.EventArgs e)
		{
			this.Panel2.Visible=false;
			this.TextAdd.Text="";
			this.Lblerr1.Text="";
		}

		/// <summary>
		/// If no province has the typed name, it is inserted and the list is rebound. The
		/// empty-input branch sets only the message text, so it appears only if the label is
		/// already visible.
		/// </summary>
		private void BuAdd_Click(object sender, System.EventArgs e)
		{
			if(this.TextAdd.Text!="")
			{
				DataSet ds=this.town.selectBravenor_addoneByAddone(this.TextAdd.Text);
				if(ds.Tables[0].Rows.Count==0)
				{
					this.Lblerr1.Visible=false;
					
					
					this.town.InsertBravenor_addone(this.TextAdd.Text);
					
					this.DataListDataSource();
					this.TextAdd.Text="";
					this.Panel2.Visible=false;
					Panel3.Visible=false;
					id2.Text="";
					Laberr.Text="";
				}
				else
				{
					this.Lblerr1.Text="这个城市已经被添加过了";
					this.Lblerr1.Visible=true;
				}
			}
			else
			{
				this.Lblerr1.Text="添加时不能为空";
			}
			
		}

		/// <summary>
		/// Cancels the selection by closing both panels and clearing the id, the name box and the
		/// error label.
		/// </summary>
		private void ButOnOk_Click(object sender, System.EventArgs e)
		{
			this.Panel1.Visible=false;
			this.id.Text="";
			this.Lblerr.Text="";
			this.Lblerr.Visible=false;
			id2.Text="";
			Panel3.Visible=false;
			TextUpdate.Text="";
		}

		/// <summary>
		/// Inserts under the province in id.Text, which is empty until a province is clicked, and
		/// int.Parse then throws. The province's cities are then queried again.
		/// </summary>
		private void ButAddC_Click(object sender, System.EventArgs e)
		{
			if(this.TextADDC.Text!="")
			{
				DataSet ds=this.town.selectBravenor_addtwoByOne(this.TextADDC.Text);
				if(ds.Tables[0].Rows.Count==0)
				{
					this.town.InsertBravenor_addtwo(int.Parse(id.Text),this.TextADDC.Text);
					this.Laberr.Visible=false;
					Response.Write("<script languge='javascript'>alert('添加成功！');</script>");
					Laberr.Text="";
					// Requeries by the text in TextUpdate, not by the id. If that box was edited
					// since the province was clicked, the refresh uses the edited name.
					Session["town"]=this.town.selectBravenor_addtwoByAddone(TextUpdate.Text);
					DataList2.DataSource=(DataSet)Session["town"];
					DataList2.DataBind();
				}
				else
				{
					this.Laberr.Text="这个城市已经被人添加过了";
					this.Laberr.Visible=true;
					Panel3.Visible=true;
				}
			}
			else
			{
				this.Laberr.Text="添加时不能为空";
			}
		}

		/// <summary>
		/// TownUpdateByDelete reads all three session keys, but it checks only lId before using
		/// them.
		/// </summary>
		private void DataList2_ItemCommand(object source, DataListCommandEventArgs e)
		{
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkProvince1");
			Session["lId"]=lb.Text;

			Label lb2=(Label)e.Item.FindControl("LaId1");
			Session["lId2"]=lb2.Text;
			Session["sheng"]=id2.Text;
			
			// Without endResponse false, the redirect ends the response here.
			Response.Redirect("TownUpdateByDelete.aspx");
			
		}

		/// <summary>
		/// Closes the city panel and clears its input, the province id and the error message.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			Panel3.Visible=false;
			TextADDC.Text="";
			id2.Text="";
			Laberr.Text="";
		}

		

		
	}
}
