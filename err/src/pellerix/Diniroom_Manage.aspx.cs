/*
 * Shows the rows returned by Dini.sp_GetCompany for the trimmed search text in a paged DataGrid,
 * with first/previous/next/last links, a search button, an add button and deletion of checked
 * rows. Page_Load first requires eight session keys and otherwise alerts and sends the top window
 * to Man_Log.aspx. The grid's CurrentPageIndex is the shared state: each handler adjusts it, then
 * calls BindData to re-query and rebind.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;

namespace err.pellerix
{
    /// <summary>
    /// Diniroom_Manage 的摘要说明。
    /// </summary>
    public class Diniroom_Manage : System.Web.UI.Page
    {
        /// <summary>
        /// Supplies the grid rows through sp_GetCompany and removes rows through sp_DelCompany.
        /// </summary>
        public err.cc.Diningroom Dini = new Diningroom();
        protected System.Web.UI.WebControls.Button btnDel;
        protected System.Web.UI.WebControls.Label lblPage;
        protected System.Web.UI.WebControls.LinkButton lbtnLast;
        protected System.Web.UI.WebControls.LinkButton lbtnNext;
        protected System.Web.UI.WebControls.LinkButton lbtnPre;
        protected System.Web.UI.WebControls.LinkButton LBtnFirst;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button ButSelect;
        protected System.Web.UI.WebControls.TextBox TextSelect;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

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
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.lbtnLast.Click += new System.EventHandler(this.lbtnLast_Click);
			this.lbtnNext.Click += new System.EventHandler(this.lbtnNext_Click);
			this.lbtnPre.Click += new System.EventHandler(this.lbtnPre_Click);
			this.LBtnFirst.Click += new System.EventHandler(this.LBtnFirst_Click);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.ButSelect.Click += new System.EventHandler(this.ButSelect_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// If any one of these eight keys is missing, the session is treated as expired.
				if(Session["schoolname"]!=null&&Session["Subjects"]!=null&&Session["truename"]!=null&&Session["AdminID"]!=null&&Session["power"]!=null&&Session["id"]!=null&&Session["adminClass"]!=null&&Session["Donly"]!=null)
				{
					if(!IsPostBack)
					{
						// The grid binds only on the first request; on postbacks the handlers
						// rebind after changing the page index.
						BindData();
					}
					// This is re-added on every request so the delete button keeps its confirm;
					// cancelling the confirm stops the postback.
					btnDel.Attributes.Add("onclick","return confirm('你确定要删除这些吗？')");
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('对不起，您的操作已经过了时效，请从新登入！');</script>");
					Response.Write("<script language='jscript'>");
					Response.Write("top.window.location='Man_Log.aspx';");
					Response.Write("</script>");
					// Response.End raises ThreadAbortException, which is rethrown below so it does
					// not become a redirect to Myerr.aspx.
					Response.End();
				}
			}
			catch(System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch
			{
				// Any other failure, including one from BindData, sends the user to the error
				// page.
				Response.Redirect("Myerr.aspx");
			}
			
		}

		private void BindData()
		{

			DataGrid1.DataSource=Dini.sp_GetCompany(TextSelect.Text.Trim(),1);
			DataGrid1.DataKeyField="ID";
			DataGrid1.DataBind();

			// PageCount comes from the bound rows and PageSize; for example, 25 rows with a
			// PageSize of 10 give 3 pages.
			lblPage.Text="共"+this.DataGrid1.PageCount+"页"; 
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            Response.Redirect("add_company.aspx?Flag=1");

		}

		private void LBtnFirst_Click(object sender, System.EventArgs e)
		{
			this.DataGrid1.CurrentPageIndex=0;
			BindData();
		}

		private void lbtnPre_Click(object sender, System.EventArgs e)
		{
			// This check keeps the index from going below zero.
			if(this.DataGrid1.CurrentPageIndex>0)
			{
				this.DataGrid1.CurrentPageIndex=this.DataGrid1.CurrentPageIndex-1;
				BindData();
			}
		}

		private void lbtnNext_Click(object sender, System.EventArgs e)
		{
			// PageCount-1 is the highest valid index.
			if(this.DataGrid1.CurrentPageIndex<this.DataGrid1.PageCount-1)  
			{
				this.DataGrid1.CurrentPageIndex=this.DataGrid1.CurrentPageIndex+1;
				BindData();
			}
		}

		private void lbtnLast_Click(object sender, System.EventArgs e)
		{
			this.DataGrid1.CurrentPageIndex=this.DataGrid1.PageCount-1;
			BindData();
		}

		private void ButSelect_Click(object sender, System.EventArgs e)
		{
			// The page resets to the first one, because a new filter may give fewer pages than the
			// current index.
			this.DataGrid1.CurrentPageIndex=0;
			BindData();
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			System.Web.UI.WebControls.CheckBox C; 
            System.Web.UI.WebControls.Label id;
			foreach (System.Web.UI.WebControls.DataGridItem D1 in this.DataGrid1.Items)
			{       
				C=(System.Web.UI.WebControls.CheckBox)D1.FindControl("CheckBox1");
                id = (System.Web.UI.WebControls.Label)D1.FindControl("id");
				// The delete key is the text of the row's first cell.
				if(C.Checked)
					Dini.sp_DelCompany(D1.Cells[0].Text);
			}
			// The rows are re-counted after deleting, and the index steps back if the current page
			// now starts past the last row: with a PageSize of 10, index 2 and 20 rows left, 2*10
			// >= 20, so the index becomes 1.
			if(DataGrid1.CurrentPageIndex>0 && DataGrid1.CurrentPageIndex*DataGrid1.PageSize>=Dini.sp_GetCompany(TextSelect.Text.Trim(),1).Tables[0].Rows.Count)
				DataGrid1.CurrentPageIndex-=1;
			BindData();
		}
	}
}
