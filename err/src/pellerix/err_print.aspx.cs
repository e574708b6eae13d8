/*
 * Lists print records in a paged DataGrid, lets the user filter them by a query string, and opens
 * a record's detail page. Page_Load checks eight session keys and, on the first request only,
 * calls DataGridDataSource, which binds the grid and caches a DataSet in Session["FDataSet"]. The
 * paging links rebind from that cached DataSet instead of querying again, so any handler that
 * changes the data must refresh Session["FDataSet"] first. Row links and ItemCommand pass the name
 * column on to err_print2.aspx, one by query string and the other by session values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace err.pellerix
{
    public class err_print : System.Web.UI.Page
    {
        protected DataGrid DataGrid1;
        protected Button ButSelect;
        protected TextBox TextSelect;
        protected Button ButS;
        protected LinkButton LinkHome;
        protected LinkButton LinkPrevious;
        protected LinkButton LinkNext;
        protected LinkButton LinkLastPage;

        /// <summary>
        /// Data-access object created with each page instance; every grid query in this page goes
        /// through it.
        /// </summary>
        public cc.bravenor_err err = new cc.bravenor_err();
        //***************************************
        //页面加载
        //***************************************
        private void Page_Load(object sender, EventArgs e)
        {
            // All eight session keys must be present; if any one is missing, the request is sent
            // back to the login page. The other two pages use the same check.
            if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null && Session["adminClass"] != null && Session["Donly"] != null)
            {
                // Binding only on the first request lets postbacks keep the grid's page index, so
                // the paging handlers can change it and rebind.
                if (!IsPostBack)
                    DataGridDataSource();
            }
            else
            {
                // Shows a "非法操作" (illegal operation) alert and then moves the top frame to the
                // login page; Response.End stops the page so nothing else is rendered.
                Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                Response.Write("<script language='jscript'>");
                Response.Write("top.window.location='Man_Log.aspx';");
                Response.Write("</script>");
                Response.End();
            }

        }

        //********************************************
        //绑定DataGrid的方法
        //********************************************
        public void DataGridDataSource()
        {
            DataGrid1.DataSource = err.selectView_print();
            DataGrid1.DataBind();


            // The paging handlers rebind from this session copy, so this assignment must stay in
            // step with what the grid shows.
            Session["FDataSet"] = err.selectView_print();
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
        ///    设计器支持所需的方法 - 不要使用代码编辑器修改
        ///    此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ButSelect.Click += new System.EventHandler(this.ButSelect_Click);
            this.ButS.Click += new System.EventHandler(this.ButS_Click);
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.LinkHome.Click += new System.EventHandler(this.LinkHome_Click);
            this.LinkPrevious.Click += new System.EventHandler(this.LinkPrevious_Click);
            this.LinkNext.Click += new System.EventHandler(this.LinkNext_Click);
            this.LinkLastPage.Click += new System.EventHandler(this.LinkLastPage_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void LinkPrevious_Click(object sender, EventArgs e)
        {
            // This guard keeps the index from going below zero, which DataGrid rejects.
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                // The grid must be rebound after CurrentPageIndex changes; the cached DataSet
                // saves a new query.
                DataGrid1.DataSource = (DataSet)Session["FDataSet"];
                DataGrid1.DataBind();
            }
        }

        private void LinkHome_Click(object sender, EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            DataGrid1.DataSource = (DataSet)Session["FDataSet"];
             DataGrid1.DataBind();
        }

        private void LinkLastPage_Click(object sender, EventArgs e)
        {
            // PageCount comes from the last bind, so this picks the last page of the cached
            // result.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            DataGrid1.DataSource = (DataSet)Session["FDataSet"];
             DataGrid1.DataBind();
        }

        private void LinkNext_Click(object sender, EventArgs e)
        {
            // The upper guard stops on the last page; PageCount is one more than the highest valid
            // index.
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                DataGrid1.DataSource = (DataSet)Session["FDataSet"];
                DataGrid1.DataBind();
            }
        }

        private void ButSelect_Click(object sender, EventArgs e)
        {
            // An empty box leaves the grid and cache unchanged; otherwise the filtered result
            // replaces the cache, so later paging walks the filtered rows.
            if (TextSelect.Text != "")
            {
                DataSet ds = err.selectView_printByQueryStr(TextSelect.Text);
                Session["FDataSet"] = ds;
                DataGrid1.DataSource = (DataSet)Session["FDataSet"];
                DataGrid1.DataBind();
            }
        }

        private void ButS_Click(object sender, EventArgs e)
        {
            // Restores the unfiltered list and its cache, undoing an earlier search.
            DataGrid1.DataSource = err.selectView_print();
            DataGrid1.DataBind();


            Session["FDataSet"] = err.selectView_print();
        }

        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
           

            // Copies the first four cell texts of the clicked row into session for the detail
            // page; the markup's column order decides what lands in each key.
            Session["Shool"] = e.Item.Cells[0].Text;
            Session["bravenor_dorm"] = e.Item.Cells[1].Text;
            Session["name"] = e.Item.Cells[2].Text;
            Session["c"] = e.Item.Cells[3].Text;

            Response.Redirect("err_print2.aspx");
        }

        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items are skipped; only data rows get the hover script and
            // link.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {

                HyperLink hl = ((HyperLink)e.Item.FindControl("HyperLink1"));
                // Saves the row's current colour in a page-global script variable c, so onmouseout
                // can restore it.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");

                // Column 2 holds the name, and one extra character is appended; err_print2 drops
                // the last character before querying. Example: Li becomes ?name=Lia, which is read
                // back as Li.
                hl.NavigateUrl = "err_print2.aspx?name=" + e.Item.Cells[2].Text + "a";
                hl.Target = "_blank";
            }
        }

    }
}
