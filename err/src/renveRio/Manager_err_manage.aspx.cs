/*
 * Shows error records in a paged DataGrid through the bravenor_err data object, with two modes on
 * one grid. In full-list mode, Panel2 is visible and the bong/sont/xone/zont pager re-queries
 * every record on each move. In filtered mode, Panel3 is visible: a search, status filter or
 * ordering button stores its DataSet in Session["errBy"], and
 * LinkBong/LinkButton2/LinkButton1/LinkZont page that cached set with no new query. Checked rows
 * can be deleted, after which the grid returns to the full list. Each request first checks a set
 * of session keys and sends the browser to the login page if any is missing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using err.cc;
namespace err.renveRio {
    public class Manager_err_manage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.TextBox TextSelect;
        protected System.Web.UI.WebControls.Button ButSelect;
        protected System.Web.UI.WebControls.Label yesu;
        protected System.Web.UI.WebControls.Label gongjr;
        protected System.Web.UI.WebControls.LinkButton zont;
        protected System.Web.UI.WebControls.LinkButton xone;
        protected System.Web.UI.WebControls.LinkButton sont;
        protected System.Web.UI.WebControls.LinkButton bong;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button ButDelete;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Button ButAddTime;
        protected System.Web.UI.WebControls.Button ButDorm;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.LinkButton LinkBong;
        protected System.Web.UI.WebControls.LinkButton LinkZont;
        protected System.Web.UI.WebControls.Button Button20;


        /// <summary>
        /// Every query and delete on this page goes through this object, which is created anew for
        /// each request.
        /// </summary>
        public bravenor_err err = new bravenor_err();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the presence of these eight session keys is checked here; their values aren't
            // read in this method.
            if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null && Session["adminClass"] != null && Session["Donly"] != null)
            {
                // On postbacks the grid's page index is restored from view state, and the event
                // handlers do their own rebinding, so the full list is bound here only on the
                // first request.
                if (!IsPostBack)
                {
                    DataGridDataSource();
                    pd();
                    Ys();

                }
                // Added on every request, postbacks included, so the prompt stays on the button;
                // choosing cancel stops the postback and nothing is deleted.
                ButDelete.Attributes.Add("onclick", "return confirm('你确定要删除这些吗？')");
            }
            else
            {
                // Setting top.window.location replaces the whole window, not just one frame, and
                // Response.End stops the page so no grid or handler runs for an expired session.
                Response.Write("<script languge='javascript'>alert('对不起，您的操作已经过了时效，请从新登入！');</script>");
                Response.Write("<script language='jscript'>");
                Response.Write("top.window.location='Man_Log.aspx';");
                Response.Write("</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Binds using the grid's current page index, so callers set CurrentPageIndex before
        /// calling this.
        /// </summary>
        public void DataGridDataSource()
        {
            DataSet ds = err.selectBravenor_err();
            DataGrid1.DataSource = ds;
            DataGrid1.DataBind();
            // The count comes from a second call to selectBravenor_err, not from ds, so each bind
            // runs the query twice.
            gongjr.Text="共有"+err.selectBravenor_err().Tables[0].Rows.Count.ToString()+"条记录";
        }
        /// <summary>
        /// PageCount is only correct after a DataBind, so this runs after binding; for example,
        /// index 2 of 5 pages gives "3/5页".
        /// </summary>
        public void Ys()//显示页数
        {
            int PageCount = DataGrid1.PageCount;
            int Dp = DataGrid1.CurrentPageIndex + 1;
            yesu.Text=Dp.ToString()+"/"+ PageCount.ToString()+"页";
        }
        /// <summary>
        /// Resets to the first page because the new result may have fewer pages than the old index;
        /// the result is kept in Session["errBy"] for the filtered pager handlers.
        /// </summary>
        public void selectDG()
        {
            DataGrid1.CurrentPageIndex = 0;
            Session["errBy"] = err.selectBravenor_errByLike(TextSelect.Text);
            DataGrid1.DataSource = (DataSet)Session["errBy"];
            DataGrid1.DataBind();
            DataSet ds=(DataSet)Session["errBy"];
            Label5.Text = "共有"+ds.Tables[0].Rows.Count+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            Panel3.Visible = true;
            Panel2.Visible = false;
        }
        /// <summary>
        /// When there is a single page, both conditions hold and all four full-list pager links are
        /// disabled.
        /// </summary>
        public void pd()//判断是否可用的函数
        {
            if (DataGrid1.CurrentPageIndex == 0)//第一页的时候
            {
                bong.Enabled = false;
                sont.Enabled = false;
            }
            else
            {
                bong.Enabled = true;
                sont.Enabled = true;
            }
            if (DataGrid1.CurrentPageIndex == DataGrid1.PageCount - 1)//最后一页的时候
            {
                xone.Enabled = false;
                zont.Enabled = false;
            }
            else
            {
                xone.Enabled = true;
                zont.Enabled = true;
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
            this.ButSelect.Click += new System.EventHandler(this.ButSelect_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.ButAddTime.Click += new System.EventHandler(this.ButAddTime_Click);
            this.ButDorm.Click += new System.EventHandler(this.ButDorm_Click);
            this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.LinkBong.Click += new System.EventHandler(this.LinkBong_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.LinkZont.Click += new System.EventHandler(this.LinkZont_Click);
            this.Button20.Click += new System.EventHandler(this.Button20_Click);
            this.bong.Click += new System.EventHandler(this.bong_Click);
            this.sont.Click += new System.EventHandler(this.sont_Click);
            this.xone.Click += new System.EventHandler(this.xone_Click);
            this.zont.Click += new System.EventHandler(this.zont_Click);
            this.ButDelete.Click += new System.EventHandler(this.ButDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// The index is set before rebinding because DataBind uses CurrentPageIndex to pick which
        /// rows to render.
        /// </summary>
        private void bong_Click(object sender, System.EventArgs e)//首页
        {
            DataGrid1.CurrentPageIndex = 0;
            DataGridDataSource();
            Ys();
            pd();
        }

        private void sont_Click(object sender, System.EventArgs e)//上一页
        {
            // This guard keeps the index from going below zero even if the disabled link is posted
            // anyway.
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                DataGridDataSource();
                Ys();
                pd();
            }
        }

        private void xone_Click(object sender, System.EventArgs e)//下一页
        {
            // This guard keeps the index below PageCount; setting a higher index would make
            // DataBind throw.
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                DataGridDataSource();
                Ys();
                pd();
            }
        }

        private void zont_Click(object sender, System.EventArgs e)//尾页
        {
            // PageCount here is the value from the previous bind, restored from view state, so a
            // change in row count since then is not reflected.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            DataGridDataSource();
            Ys();
            pd();
        }

        private void ButDelete_Click(object sender, System.EventArgs e)//批量删除按钮单击
        {
            // Only the rows on the current page are in Items, so checked boxes on other pages are
            // never seen.
            foreach(System.Web.UI.WebControls.DataGridItem dgi in DataGrid1.Items)
            {
                System.Web.UI.WebControls.CheckBox cbx1=(System.Web.UI.WebControls.CheckBox)dgi.FindControl("CheckBox1");
                System.Web.UI.WebControls.Label lbl2=((System.Web.UI.WebControls.Label)(dgi.FindControl("id")));
                if(cbx1.Checked)
                    err.deletejays_err(lbl2.Text);
            }
            // After deleting, the grid is rebound to the full list, not to the search results, and
            // the current page index is kept unless the deletion emptied the last page.
            DataSet ds=err.selectBravenor_err();
            // Example with PageSize 10: on index 2, if 20 rows remain, 2*10 >= 20, so the index
            // moves to 1. It steps back only one page, even if more pages were emptied.
            if(DataGrid1.CurrentPageIndex>0 && DataGrid1.CurrentPageIndex*DataGrid1.PageSize>=ds.Tables[0].Rows.Count)
                DataGrid1.CurrentPageIndex-=1;
            DataGrid1.DataSource=ds;
            DataGrid1.DataBind();
            pd();
            Ys();
        }

        /// <summary>
        /// Returns to full-list mode; the page index is kept, so the refreshed list stays on the
        /// same page.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)//刷新按钮
        {
            DataGridDataSource();
            pd();
            Ys();
            Panel2.Visible = true;
            Panel3.Visible = false;
        }

        private void ButTime_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each of the four option texts selects a different query. If the text matches none of
        /// them, the grid isn't rebound and the counts come from whatever Session["errBy"] already
        /// holds.
        /// </summary>
        private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)//筛选按钮
        {
            DataGrid1.CurrentPageIndex = 0;
            if(DropDownList1.SelectedItem.Text=="已处理")
            {
                Session["errBy"]=err.selectBravenor_errByK1();
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
            }

            if(DropDownList1.SelectedItem.Text=="未处理")
            {
                Session["errBy"]=err.selectBravenor_errByK12();
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
            }

            if(DropDownList1.SelectedItem.Text=="已回复")
            {
                Session["errBy"]=err.selectBravenor_errByK3();
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
            }

            if(DropDownList1.SelectedItem.Text=="未回复")
            {
                Session["errBy"]=err.selectJayserrByKey3();
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
            }

            // Read back from the session so the count matches whichever branch ran above.
            DataSet ds=(DataSet)Session["errBy"];
            Label5.Text="共有"+ds.Tables[0].Rows.Count.ToString()+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            Panel3.Visible = true;
            Panel2.Visible = false;

        }

        /// <summary>
        /// Filtered paging rebinds the cached DataSet, so the rows reflect the database as it was
        /// when the filter was applied.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)//上一页
        {
            if(DataGrid1.CurrentPageIndex >0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
                DataSet ds=(DataSet)Session["errBy"];
                Label5.Text="共有"+ds.Tables[0].Rows.Count+"条记录";
                int Dp=DataGrid1.CurrentPageIndex + 1;
                Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            }


        }

        private void LinkButton1_Click(object sender, System.EventArgs e)//下一页
        {
            if(DataGrid1.CurrentPageIndex < DataGrid1.PageCount -1)
            {
                DataGrid1.CurrentPageIndex += 1;
                DataGrid1.DataSource=(DataSet)Session["errBy"];
                DataGrid1.DataBind();
                DataSet ds=(DataSet)Session["errBy"];
                Label5.Text="共有"+ds.Tables[0].Rows.Count+"条记录";
                int Dp=DataGrid1.CurrentPageIndex + 1;
                Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            }
        }

        /// <summary>
        /// Loads the result of selectBravenor_errByForAdmin into filtered mode, starting at the
        /// first page.
        /// </summary>
        private void ButAddTime_Click(object sender, System.EventArgs e)
        {
            DataSet ds=err.selectBravenor_errByForAdmin();
            DataGrid1.CurrentPageIndex=0;
            Session["errBy"]=ds;
            DataGrid1.DataSource=(DataSet)Session["errBy"];
            DataGrid1.DataBind();
            DataSet ds1=(DataSet)Session["errBy"];
            Label5.Text="共有"+ds1.Tables[0].Rows.Count+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            Panel3.Visible = true;
            Panel2.Visible = false;
        }

        private void ButSelect_Click(object sender, System.EventArgs e)
        {
            selectDG();
        }

        /// <summary>
        /// Passes "dorm" to selectBravenor_errByAdminOrder and shows the result in filtered mode
        /// from the first page.
        /// </summary>
        private void ButDorm_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            DataSet ds=err.selectBravenor_errByAdminOrder("dorm");
            Session["errBy"]=ds;
            DataGrid1.DataSource=(DataSet)Session["errBy"];
            DataGrid1.DataBind();
            DataSet ds1=(DataSet)Session["errBy"];
            Label5.Text="共有"+ds1.Tables[0].Rows.Count+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
            Panel3.Visible = true;
            Panel2.Visible = false;
        }

        /// <summary>
        /// Jumps to the first page of the cached filtered set; this link has no enable/disable
        /// logic like pd().
        /// </summary>
        private void LinkBong_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            DataGrid1.DataSource=(DataSet)Session["errBy"];
            DataGrid1.DataBind();
            DataSet ds=(DataSet)Session["errBy"];
            Label5.Text="共有"+ds.Tables[0].Rows.Count+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";
        }

        private void LinkZont_Click(object sender, System.EventArgs e)
        {
            // Like the full-list last-page link, this uses the PageCount from the previous bind of
            // the filtered set.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount -1;
            DataGrid1.DataSource=(DataSet)Session["errBy"];
            DataGrid1.DataBind();
            DataSet ds=(DataSet)Session["errBy"];
            Label5.Text="共有"+ds.Tables[0].Rows.Count+"条记录";
            int Dp=DataGrid1.CurrentPageIndex + 1;
            Label4.Text=Dp.ToString()+"/"+DataGrid1.PageCount+"页";

        }

        /// <summary>
        /// Header, footer and pager rows are skipped because they have no bound data cells or
        /// Label2 control.
        /// </summary>
        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
            {
                // Cells 8 and 9 must hold text that Convert.ToBoolean accepts, "True" or "False"
                // in any case; any other text throws FormatException and the whole bind fails.
                bool k=Convert.ToBoolean(e.Item.Cells[8].Text);
                Label lbl1=(Label)e.Item.FindControl("Label2");
                if(k== false )
                {
                    e.Item.Cells[8].Text="否";
                }
                else
                {
                    e.Item.Cells[8].Text="是";
                }
                if(Convert.ToBoolean(e.Item.Cells[9].Text)== false)
                {
                    e.Item.Cells[9].Text="否";
                }
                else
                {
                    e.Item.Cells[9].Text="是";
                }

                // Shortens long text for the grid; for example, a 25-character text becomes its
                // first 20 characters plus "...", 23 characters in all.
                if(lbl1.Text.Length>20) lbl1.Text=lbl1.Text.Substring(0,20).ToString()+"...";
                // The row's original colour is saved in the page-wide script variable c, so
                // onmouseout can restore it after the highlight.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
            }
        }

        /// <summary>
        /// Runs the same delete-and-rebind steps as ButDelete_Click, but Page_Load attaches no
        /// confirm prompt to this button, so the delete happens without asking.
        /// </summary>
        private void Button20_Click(object sender, System.EventArgs e)
        {
            foreach(System.Web.UI.WebControls.DataGridItem dgi in DataGrid1.Items)
            {
                System.Web.UI.WebControls.CheckBox cbx1=(System.Web.UI.WebControls.CheckBox)dgi.FindControl("CheckBox1");
                System.Web.UI.WebControls.Label lbl2=((System.Web.UI.WebControls.Label)(dgi.FindControl("id")));
                if(cbx1.Checked)
                    err.deletejays_err(lbl2.Text);
            }
            DataSet ds=err.selectBravenor_err();
            // The same step-back rule as in ButDelete_Click: if the current page is now past the
            // end of the remaining rows, the index moves back by one page.
            if(DataGrid1.CurrentPageIndex>0 && DataGrid1.CurrentPageIndex*DataGrid1.PageSize>=ds.Tables[0].Rows.Count)
                DataGrid1.CurrentPageIndex-=1;
            DataGrid1.DataSource=ds;
            DataGrid1.DataBind();
            pd();
            Ys();

        }
    }
}
