/*
 * Lists rows from Dini.sp_GetCompany("", 1) in a paged DataGrid with a link back to the index
 * page. The grid is bound only on the first request. Afterwards the first, previous, next and last
 * link buttons change CurrentPageIndex and then call BindData, because a new index only shows
 * after a rebind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;

namespace err.galriVo
{
    public class announce : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.LinkButton LBtnFirst;
        protected System.Web.UI.WebControls.LinkButton lbtnPre;
        protected System.Web.UI.WebControls.LinkButton lbtnNext;
        protected System.Web.UI.WebControls.LinkButton lbtnLast;
        protected System.Web.UI.WebControls.Label lblPage;
        public Diningroom Dini = new Diningroom();


        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack) BindData();
        }

        void BindData()
        {
            // The full result is bound, and the DataGrid picks out the rows of CurrentPageIndex.
            DataGrid1.DataSource = Dini.sp_GetCompany("", 1);
            DataGrid1.DataKeyField = "ID";
            DataGrid1.DataBind();
            // PageCount is read after DataBind, so the total-pages label matches the data just
            // bound.
            lblPage.Text = "共" + DataGrid1.PageCount.ToString() + "页";
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // base.OnInit runs only after InitializeComponent has attached the click handlers and
            // Page_Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.LBtnFirst.Click += new System.EventHandler(this.LBtnFirst_Click);
            this.lbtnPre.Click += new System.EventHandler(this.lbtnPre_Click);
            this.lbtnNext.Click += new System.EventHandler(this.lbtnNext_Click);
            this.lbtnLast.Click += new System.EventHandler(this.lbtnLast_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void LBtnFirst_Click(object sender, System.EventArgs e)
        {
            this.DataGrid1.CurrentPageIndex = 0;
            BindData();
        }

        private void lbtnPre_Click(object sender, System.EventArgs e)
        {
            // At index 0 the previous button does nothing.
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                BindData();
            }
        }

        private void lbtnNext_Click(object sender, System.EventArgs e)
        {
            // With PageCount 4, index 3 is the last page, so next does nothing there.
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                BindData();
            }
        }

        private void lbtnLast_Click(object sender, System.EventArgs e)
        {
            // Moves to the last page: with PageCount 4 this sets index 3.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            BindData();
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {

            Response.Redirect("../index.aspx");
        }
    }
}
