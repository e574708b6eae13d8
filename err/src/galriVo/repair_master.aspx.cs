/*
 * Shows repair reports in the paged DataGrid zdgbao. The errText query value chooses the query:
 * "z" or no value lists all reports, and "y1", "c1" and "w1" each call a different cjays method.
 * DG binds the grid and sets the heading and count labels. Each paging handler changes
 * CurrentPageIndex, calls DG, rewrites the page label myjr and then calls pd to enable or disable
 * the navigation buttons. Clicking a row with the "err" command saves that row's id and the
 * current filter in session and opens myrepair_show.aspx.
 */
namespace err.galriVo
{
    using err.cc;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class RepairMaster : Page
    {
        protected LinkButton dyy;
        protected Label Label1;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton3;
        protected LinkButton LBtnFirst;
        protected Label myjr;
        protected Panel Panel1;
        protected Panel Panel2;
        protected Panel Panel3;
        /// <summary>
        /// Holds the rows from the most recent DG call; each DG call replaces it.
        /// </summary>
        public DataSet ds;
        protected DataGrid zdgbao;
        protected LinkButton zhyy;
        private err.cc.bravenor_err cjays = new err.cc.bravenor_err();
        protected Label gy;
        protected HtmlForm Form1;
        protected LinkButton xyy;

        /// <summary>
        /// Goes to the first page, the same as LBtnFirst. DG has to run after the index changes so
        /// the grid binds that page, and pd has to run after DG so it reads the new PageCount.
        /// </summary>
        private void dyy_Click(object sender, EventArgs e)
        {
            this.zdgbao.CurrentPageIndex = 0;
            this.DG();
            int pageIndex = this.zdgbao.CurrentPageIndex + 1;
            // For example, index 0 with 5 pages gives "1/5页". Click handlers run after Page_Load,
            // so this plain text replaces the red-number version that Page_Load wrote.
            this.myjr.Text = pageIndex + "/" + this.zdgbao.PageCount + "页";
            this.pd();
        }

        public void DG()
        {
            // An errText value that matches none of the four codes, such as "q", takes no branch,
            // so the grid is not bound and the labels keep their old text.
            if ((base.Request.QueryString["errText"] != null) && (base.Request.QueryString["errText"].ToString() != ""))
            {
                // The four codes are separate if tests, but they are mutually exclusive, so at
                // most one branch runs on each call.
                if (base.Request.QueryString["errText"].ToString() == "z")
                {
                    this.ds = this.cjays.selectBravenor_err();
                    this.zdgbao.DataSource = this.ds;
                    this.zdgbao.DataBind();
                    // An empty result hides the grid and pager panels (Panel1, Panel2) and shows
                    // Panel3 instead. The no-filter branch below leaves the panels as they are.
                    if (this.ds.Tables[0].Rows.Count == 0)
                    {
                        this.Panel1.Visible = false;
                        this.Panel2.Visible = false;
                        this.Panel3.Visible = true;
                    }
                    else
                    {
                        this.Panel1.Visible = true;
                        this.Panel2.Visible = true;
                        this.Panel3.Visible = false;
                    }
                    // The "z" view uses GYJR to count every report; the other branches count their
                    // own query.
                    this.GYJR();
                    this.Label1.Text = "查看所有";
                }
                if (base.Request.QueryString["errText"].ToString() == "y1")
                {
                    this.ds = this.cjays.selectBravenor_errByK3();
                    this.zdgbao.DataSource = this.ds;
                    this.zdgbao.DataBind();
                    if (this.ds.Tables[0].Rows.Count == 0)
                    {
                        this.Panel1.Visible = false;
                        this.Panel2.Visible = false;
                        this.Panel3.Visible = true;
                    }
                    else
                    {
                        this.Panel1.Visible = true;
                        this.Panel2.Visible = true;
                        this.Panel3.Visible = false;
                    }
                    // The count comes from a second call to the same query, not from ds.
                    this.gy.Text = "共 " + this.cjays.selectBravenor_errByK3().Tables[0].Rows.Count + " 条";
                    this.Label1.Text = "有回复的报修";
                }
                if (base.Request.QueryString["errText"].ToString() == "c1")
                {
                    this.ds = this.cjays.selectBravenor_errByK1();
                    this.zdgbao.DataSource = this.ds;
                    this.zdgbao.DataBind();
                    if (this.ds.Tables[0].Rows.Count == 0)
                    {
                        this.Panel1.Visible = false;
                        this.Panel2.Visible = false;
                        this.Panel3.Visible = true;
                    }
                    else
                    {
                        this.Panel1.Visible = true;
                        this.Panel2.Visible = true;
                        this.Panel3.Visible = false;
                    }
                    this.gy.Text = "共 " + this.cjays.selectBravenor_errByK1().Tables[0].Rows.Count + " 条";
                    this.Label1.Text = "已处理的报修";
                }
                if (base.Request.QueryString["errText"].ToString() == "w1")
                {
                    this.ds = this.cjays.selectBravenor_errByK12();
                    this.zdgbao.DataSource = this.ds;
                    this.zdgbao.DataBind();
                    if (this.ds.Tables[0].Rows.Count == 0)
                    {
                        this.Panel1.Visible = false;
                        this.Panel2.Visible = false;
                        this.Panel3.Visible = true;
                    }
                    else
                    {
                        this.Panel1.Visible = true;
                        this.Panel2.Visible = true;
                        this.Panel3.Visible = false;
                    }
                    this.Label1.Text = "未处理的报修";
                    this.gy.Text = "共 " + this.cjays.selectBravenor_errByK12().Tables[0].Rows.Count + " 条";
                }
            }
            else
            {
                // With no errText value, the full list is shown; this gives the same rows as "z"
                // but does not change the panels.
                this.ds = this.cjays.selectBravenor_err();
                this.zdgbao.DataSource = this.ds;
                this.zdgbao.DataBind();
                this.Label1.Text = "查看所有";
                this.gy.Text = "共 " + this.cjays.selectBravenor_err().Tables[0].Rows.Count + " 条";
            }
        }

        public void GYJR()
        {
            // Runs the full-list query again only to count its rows for the label.
            this.gy.Text = "共 " + this.cjays.selectBravenor_err().Tables[0].Rows.Count + " 条";
        }

        private void InitializeComponent()
        {
            this.LinkButton3.Click += new EventHandler(this.LinkButton3_Click);
            this.zdgbao.ItemCommand += new DataGridCommandEventHandler(this.zdgbao_ItemCommand_1);
            this.zdgbao.ItemDataBound += new DataGridItemEventHandler(this.zdgbao_ItemDataBound_2);
            this.LBtnFirst.Click += new EventHandler(this.LBtnFirst_Click);
            this.dyy.Click += new EventHandler(this.dyy_Click);
            this.LinkButton1.Click += new EventHandler(this.LinkButton1_Click);
            this.xyy.Click += new EventHandler(this.xyy_Click);
            this.zhyy.Click += new EventHandler(this.zhyy_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Previous page; the index check keeps it from going below 0.
        /// </summary>
        private void LinkButton1_Click(object sender, EventArgs e)
        {
            if (this.zdgbao.CurrentPageIndex > 0)
            {
                this.zdgbao.CurrentPageIndex--;
                this.DG();
                int pageIndex = this.zdgbao.CurrentPageIndex + 1;
                this.myjr.Text = pageIndex + "/" + this.zdgbao.PageCount + "页";
                this.pd();
            }
        }

        private void LinkButton3_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("../index.aspx");
        }

        private void LBtnFirst_Click(object sender, EventArgs e)
        {
            this.zdgbao.CurrentPageIndex = 0;
            this.DG();
            int pageIndex = this.zdgbao.CurrentPageIndex + 1;
            this.myjr.Text = pageIndex + "/" + this.zdgbao.PageCount + "页";
            this.pd();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Only the first request binds here. On a postback, the grid comes back from view state,
        /// and any paging handler rebinds after Load has run.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.DG();
                this.pd();
            }
            // This runs on every request, before any click handler, so a handler that changes the
            // page replaces this text.
            int pageIndex = this.zdgbao.CurrentPageIndex + 1;
            this.myjr.Text = "<font color=red>" + pageIndex + "</font>/" + this.zdgbao.PageCount + "页";
        }

        /// <summary>
        /// With a single page, index 0 is both the first and the last page, so all four navigation
        /// buttons are disabled.
        /// </summary>
        public void pd()
        {
            if (this.zdgbao.CurrentPageIndex == 0)
            {
                this.LBtnFirst.Enabled = false;
                this.LinkButton1.Enabled = false;
            }
            else
            {
                this.LBtnFirst.Enabled = true;
                this.LinkButton1.Enabled = true;
            }
            if (this.zdgbao.CurrentPageIndex == (this.zdgbao.PageCount - 1))
            {
                this.xyy.Enabled = false;
                this.zhyy.Enabled = false;
            }
            else
            {
                this.xyy.Enabled = true;
                this.zhyy.Enabled = true;
            }
        }

        /// <summary>
        /// Next page; the bound check keeps the index at or below PageCount - 1.
        /// </summary>
        private void xyy_Click(object sender, EventArgs e)
        {
            if (this.zdgbao.CurrentPageIndex < (this.zdgbao.PageCount - 1))
            {
                this.zdgbao.CurrentPageIndex++;
                this.DG();
                int pageIndex = this.zdgbao.CurrentPageIndex + 1;
                this.myjr.Text = pageIndex + "/" + this.zdgbao.PageCount + "页";
                this.pd();
            }
        }

        private void zdgbao_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            base.Session["id"] = e.Item.Cells[0].Text;
            if (e.CommandName == "err")
            {
                if (base.Request.QueryString["errText"] != null)
                {
                    base.Session["errText"] = base.Request.QueryString["errText"].ToString();
                }
                else
                {
                    base.Session["errText"] = "z";
                }
                base.Response.Redirect("myrepair_show.aspx");
            }
        }

        /// <summary>
        /// Stores Cells[0] (the first column) in Session["id"] for every row command, even when the
        /// command is not "err".
        /// </summary>
        private void zdgbao_ItemCommand_1(object source, DataGridCommandEventArgs e)
        {
            base.Session["id"] = e.Item.Cells[0].Text;
            if (e.CommandName == "err")
            {
                if (base.Request.QueryString["errText"] != null)
                {
                    base.Session["errText"] = base.Request.QueryString["errText"].ToString();
                }
                else
                {
                    // With no filter in the URL, "z" is stored, which DG also treats as the full
                    // list.
                    base.Session["errText"] = "z";
                }
                // Response.Redirect(string) ends the current response, so nothing after it runs.
                base.Response.Redirect("myrepair_show.aspx");
            }
        }

        private void zdgbao_ItemDataBound_2(object sender, DataGridItemEventArgs e)
        {
            // Only data rows get this treatment; header, footer and pager rows are skipped.
            if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
            {
                // The row's original background is saved in the page-wide script variable c so
                // that onmouseout can restore it.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
                LinkButton button = (LinkButton) e.Item.FindControl("LinkErr");
                // Texts over 20 characters are cut. For example, a 25-character text becomes its
                // first 20 characters plus "...", 23 in all.
                if (e.Item.Cells[4].Text.Length > 20)
                {
                    e.Item.Cells[4].Text = e.Item.Cells[4].Text.Substring(0, 20) + "...";
                }
                // The row's LinkErr link shows column 4 in grey, then column 5 in blue. The
                // template must contain a LinkButton with that ID, or the cast gives null here.
                button.Text = "<font color=#404040>" + e.Item.Cells[4].Text + "</font><font color=blue>" + e.Item.Cells[5].Text + "</font>";
            }
        }

        /// <summary>
        /// Last page: the index is set to PageCount - 1 directly, with no bound check.
        /// </summary>
        private void zhyy_Click(object sender, EventArgs e)
        {
            this.zdgbao.CurrentPageIndex = this.zdgbao.PageCount - 1;
            this.DG();
            int pageIndex = this.zdgbao.CurrentPageIndex + 1;
            this.myjr.Text = pageIndex + "/" + this.zdgbao.PageCount + "页";
            this.pd();
        }
    }
}
