/*
 * Manages community records for a signed-in administrator. A DataGrid lists them from Only2, and
 * two dropdowns supply the province and city stored with a new record. On the first request the
 * grid and both dropdowns are bound, with a fixed province and city preselected; changing the
 * province rebinds its cities. Adding inserts the selected province and city texts. Delete buttons
 * remove a row by its first cell after a client confirm. The update command passes row values
 * through session to SchoolUpdate.aspx.
 */
namespace err.renveRio
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	/// <summary>
	///		AddSchool 的摘要说明。
	/// </summary>
	public class AddSchool : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextAdd;
		protected System.Web.UI.WebControls.Button ButAdd;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.LinkButton LinkAdd;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label LabName;
		protected System.Web.UI.WebControls.Label LabRemarks;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label LabErr;
		protected System.Web.UI.WebControls.DropDownList DDLCity;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Label LaErr;
		protected System.Web.UI.WebControls.DropDownList DDLProvince;

		public err.cc.bravenor_Only2 Only2=new err.cc.bravenor_Only2();
		public err.cc.bravenor_addone one=new err.cc.bravenor_addone();
		public err.cc.bravenor_addtwo two=new err.cc.bravenor_addtwo();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Missing any of the eight session keys sends the top window to Man_Log.aspx; the
				// ThreadAbortException from Response.End is rethrown below so it is not treated as
				// an error.
				if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null )
				{
			
					if(!IsPostBack)
					{
                        DataGridDataSource();//意义：给DaraGrid添加数
						DropDownListDataSource();//意义：给DaraGrid添加省份类表！
						DropDownListDataSource();//意义：随着省份村庄市区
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
			catch(System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
			}
		}
		public void DataGridDataSource()//意义：给DaraGrid添加数
		{
			DataGrid1.DataSource=Only2.selectBravenor_Only2();
			DataGrid1.DataBind();

		}
		/// <summary>
		/// Binds provinces from one, then cities from two for the selected province; the cities
		/// depend on that selection, so this order is required.
		/// </summary>
		public void DropDownListDataSource()
		{//意义：给DaraGrid添加省份类表！
			
			try
			{
			DDLProvince.DataSource=one.selectBravenor_addone();
			DDLProvince.DataTextField="addone";
			DDLProvince.DataBind();
			//意义：随着省份村庄市区
			DDLProvince.Items.FindByText(DDLProvince.SelectedItem.Text).Selected=false;
			DDLProvince.Items.FindByText("福建").Selected=true;
			//意义：随着省份村庄市区
			DDLCity.DataSource=two.selectBravenor_addtwoByProvince(DDLProvince.SelectedItem.Text);
			DDLCity.DataValueField="addtwo";
			DDLCity.DataBind();
			DDLCity.Items.FindByText(DDLCity.SelectedItem.Text).Selected=false;
			DDLCity.Items.FindByText("福州市").Selected=true;
			}
			catch(Exception x)
			{
				// If either fixed text is absent, FindByText returns null and the resulting
				// exception ends up here, leaving the lists as bound up to that point.
				Exception zzz=x.GetBaseException();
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
			this.DDLProvince.SelectedIndexChanged += new System.EventHandler(this.DDLProvince_SelectedIndexChanged_1);
			this.ButAdd.Click += new System.EventHandler(this.ButAdd_Click);
			this.LinkAdd.Click += new System.EventHandler(this.LinkAdd_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ButAdd_Click(object sender, System.EventArgs e)
		{
            
			// An empty name only gets an alert, and nothing is inserted.
			if(TextAdd.Text!="")
			{
				// A false result leaves the form unchanged and writes the other alert.
				if(Only2.InsertBravenor_Only2(DDLProvince.SelectedItem.Text,DDLCity.SelectedItem.Text,TextAdd.Text,TextBox1.Text)==true)
				{
                    Only2.InsertBravenor_Only2(DDLProvince.SelectedItem.Text,DDLCity.SelectedItem.Text,TextAdd.Text,TextBox1.Text);
					
					TextBox1.Text="";
					TextAdd.Text="";
					Response.Write("<script languge='javascript'>alert('添加成功！');</script>");
					// Rebinding the grid makes the new row visible.
					DataGridDataSource();
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('对不起！这个社区名称已经被人使用了');</script>");
				}
			}
			else
			{
                Response.Write("<script languge='javascript'>alert('社区名称不能为空！');</script>");
			}
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				
				// Cell 0 must hold the row's integer id; int.Parse throws otherwise.
				Only2.deleteBravenor_Only2(int.Parse(e.Item.Cells[0].Text));
				DataGridDataSource();
			}
			catch(Exception x)
			{
				// On any failure the grid moves to its last page by PageCount and binds again; the
				// exception is not shown.
				DataGrid1.CurrentPageIndex=DataGrid1.PageCount-1;
				DataGridDataSource();
				Exception zzz=x.GetBaseException();
			}
		}

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			foreach(TableCell _table in e.Item.Cells)
			{
				if(_table.Controls.Count>0)
				{
					foreach(System.Web.UI.Control _con in _table.Controls)
					{
						// A ButtonColumn's link buttons are of an internal DataGridLinkButton
						// type, so they are matched by the type name that ToString returns, then
						// by CommandName.
						if((_con.ToString())=="System.Web.UI.WebControls.DataGridLinkButton")
						{
							LinkButton _lb=(LinkButton)_con;
							if(_lb.CommandName=="Delete")
								_lb.Attributes.Add("onclick","return confirm('你确定删除吗？')");
						}
					}
				}
			}
		}
        #region 先关操作
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Copies cells 0, 1, 2, 5 and 6 of the clicked row into session keys, then redirects
            // to SchoolUpdate.aspx; the cell positions must match the grid's column order.
            if (e.CommandName == "update")
            {
                Session["idUser"] = e.Item.Cells[0].Text;
                Session["School"] = e.Item.Cells[1].Text;
                Session["Miao"] = e.Item.Cells[2].Text;
                Session["C_Province"] = e.Item.Cells[5].Text;
                Session["C_City"] = e.Item.Cells[6].Text;
                Response.Redirect("SchoolUpdate.aspx");
            }
        }
        #endregion
		private void LinkAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("AddSection.aspx");
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				// Hover highlight: the current colour is saved in the client variable c and
				// restored on mouseout; header, footer and pager rows are left out.
				e.Item.Attributes.Add("onmouseover","c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");

				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=c;");
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			TextAdd.Text="";
			TextBox1.Text="";
			Response.Redirect("ManagerAdd.aspx");
		}

		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			TextAdd.Text="";
			TextBox1.Text="";
			Response.Redirect("ManagerManagement.aspx");
		}

		private void DDLProvince_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			// Rebinds the cities for the newly chosen province, replacing the previous city choice
			// with the new list's default.
			DDLCity.DataSource=two.selectBravenor_addtwoByProvince(DDLProvince.SelectedItem.Text);
			DDLCity.DataValueField="addtwo";
			DDLCity.DataBind();
		}
	}
}
