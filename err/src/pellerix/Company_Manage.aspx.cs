/*
 * Lists company records for a signed-in administrator in a paged DataGrid, filtered by the text in
 * TextSelect. Every search, paging and delete handler sets CurrentPageIndex and then calls
 * BindData. BindData queries again through Dini.sp_GetCompany with kind 2 and refreshes the
 * page-count label. The add button goes to add_company.aspx with Flag=2.
 */
namespace err.pellerix
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	/// <summary>
	///		Company_Manage 的摘要说明。
	/// </summary>
	public class Company_Manage : System.Web.UI.Page
	{
		public err.cc.Diningroom Dini=new err.cc.Diningroom();
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button ButSelect;
		protected System.Web.UI.WebControls.TextBox TextSelect;
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected System.Web.UI.WebControls.LinkButton LBtnFirst;
		protected System.Web.UI.WebControls.LinkButton lbtnPre;
		protected System.Web.UI.WebControls.LinkButton lbtnNext;
		protected System.Web.UI.WebControls.LinkButton lbtnLast;
		protected System.Web.UI.WebControls.Label lblPage;
		protected System.Web.UI.WebControls.Button btnAdd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// All eight session keys must be present; if any is missing, the top window is
				// sent to Man_Log.aspx and Response.End stops the page.
				if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
				{

					if(!IsPostBack)
					{
						BindData();
					}
					btnDel.Attributes.Add("onclick","return confirm('你确定要删除这些吗？')");
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('对不起，您的操作已经过了时效，请从新登入！');</script>");
					Response.Write("<script language='jscript'>");
					Response.Write("top.window.location='Man_Log.aspx';");
					Response.Write("</script>");
					Response.End();
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
				// Response.End and Response.Redirect end the request by throwing
				// ThreadAbortException; rethrowing it stops the catch below from turning a normal
				// end into a jump to Myerr.aspx.
				throw;
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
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
			this.ButSelect.Click += new System.EventHandler(this.ButSelect_Click);
			this.LBtnFirst.Click += new System.EventHandler(this.LBtnFirst_Click);
			this.lbtnPre.Click += new System.EventHandler(this.lbtnPre_Click);
			this.lbtnNext.Click += new System.EventHandler(this.lbtnNext_Click);
			this.lbtnLast.Click += new System.EventHandler(this.lbtnLast_Click);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ButSelect_Click(object sender, System.EventArgs e)
		{
			// A new search starts from the first page, because the old index may lie past the end
			// of the filtered results.
			DataGrid1.CurrentPageIndex=0;
			BindData();
		}
		private void BindData()
		{
		
			
			DataGrid1.DataSource=Dini.sp_GetCompany(TextSelect.Text.Trim(),2);
			DataGrid1.DataKeyField="ID";
			DataGrid1.DataBind();
			lblPage.Text = "共"+DataGrid1.PageCount+"页";
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			CheckBox _CheckBox;
			Label _ID;
			// Deletes each checked row by the text of its first cell, then queries again to keep
			// the current page in range.
			foreach(DataGridItem _Element in DataGrid1.Items)
			{		
				_CheckBox=(CheckBox)_Element.FindControl("CheckBox1");
				_ID=(Label)_Element.FindControl("id");
				if(_CheckBox.Checked)
				{
					Dini.sp_DelCompany(_Element.Cells[0].Text);
				}
			}
			// Steps back one page when the current page would now be empty: with PageSize 10 on
			// page index 2, if 20 rows remain then 2*10 >= 20 and the grid moves to page index 1.
			if(DataGrid1.CurrentPageIndex>0 && DataGrid1.CurrentPageIndex*DataGrid1.PageSize>=Dini.sp_GetCompany(TextSelect.Text.Trim(),2).Tables[0].Rows.Count)
				DataGrid1.CurrentPageIndex-=1;
			BindData();
		}

		#region 翻页按钮代码
		private void LBtnFirst_Click(object sender, System.EventArgs e)
		{
			DataGrid1.CurrentPageIndex = 0;
			BindData();
		}

		private void lbtnPre_Click(object sender, System.EventArgs e)
		{
			// Previous and Next stop at the ends, so the index stays between 0 and PageCount-1.
			if ( DataGrid1.CurrentPageIndex > 0 )
			{	
				DataGrid1.CurrentPageIndex -= 1;
				BindData();
			}
		}

		private void lbtnNext_Click(object sender, System.EventArgs e)
		{
			if (DataGrid1.CurrentPageIndex < (DataGrid1.PageCount - 1))
			{
				DataGrid1.CurrentPageIndex += 1;
				BindData();
			}
		}

		private void lbtnLast_Click(object sender, System.EventArgs e)
		{
			// Jumps straight to the last page using the PageCount from the latest bind.
			DataGrid1.CurrentPageIndex = DataGrid1.PageCount-1;
			BindData();
		}
		#endregion
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("add_company.aspx?Flag=2");
		}
	}
}
