/*
 * Manages the repair entries that belong to Session["Donly"], using three views that share
 * DataGrid1: the full list (Panel2), a text search (Panel1), and classified lists (Panel3). Each
 * view has its own paging links and its own way of rebinding. dg queries the full list again,
 * selectDG runs the search again, and the classified views rebind from a DataSet cached in
 * Session["Classification"]. After a full-list bind, pd sets which paging links are enabled and Ys
 * writes the page counter; both read the grid after binding, so dg must run first. Checked rows
 * can be deleted with three buttons that run the same loop and then return to the full list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using err.GLOBAL;
using System.Data.SqlClient;

namespace err.renveRio
{
    public class err_manage : System.Web.UI.Page
    {
        protected TextBox TextSelect;
        protected Button ButSelect;
        protected Button Button1;
        protected Button ButDelete;
        protected Button ButTime;
        protected Panel Panel3;
        protected Button ButAddTime;
        protected Button ButDorm;
        protected DropDownList DropDownList1;
        protected Panel Panel2;
        protected LinkButton bong;
        protected LinkButton sont;
        protected LinkButton xone;
        protected LinkButton zont;
        protected Label gongjr;
        protected Label yesu;
        protected DataGrid DataGrid1;
        protected Panel Panel1;
        protected LinkButton LinkPrevious;
        protected LinkButton LinkNext;
        protected Label LabAnll;
        protected LinkButton LinkBong;
        protected LinkButton LinkButton2;
        protected LinkButton LinkButton1;
        protected LinkButton LinkZont;
        protected Label Label4;
        protected Button Button20;
        protected Button Button21;

        SqlConnection conCity = DB.creatCon();
        /// <summary>
        /// Data-access object used by every query and delete on this page.
        /// </summary>
        public cc.bravenor_err err = new cc.bravenor_err();


        //*******************************************
        //页面加载
        //*******************************************
        private void Page_Load(object sender, EventArgs e)
        {
            // The same eight-key session check as the print pages; if any key is missing, the user
            // is sent to the login page.
            if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null && Session["adminClass"] != null && Session["Donly"] != null)
            {
                // On the first request, binds the full list and then sets the link states and the
                // page label, which both depend on the new PageCount.
                if (!IsPostBack)
                {
                    dg();
                    pd();
                    Ys();
                }
                // Attached on every request. Cancelling the browser confirm returns false, which
                // stops the delete postback.
                ButDelete.Attributes.Add("onclick", "return confirm('你确定要删除这些吗？')");

            }
            else
            {
                Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                Response.Write("<script language='jscript'>");
                Response.Write("top.window.location='Man_Log.aspx';");
                Response.Write("</script>");
                // Stops the page so the grid is never bound without a valid session.
                Response.End();
            }
        }


        //**********************************************
        //绑定数据行
        //**********************************************
        public void dg()
        {
      
            // Session["Donly"] must parse as an int, or int.Parse throws. Nothing is cached, so
            // every paging step queries again.
            DataGrid1.DataSource = err.selectBravenor_errByDonly(int.Parse(Session["Donly"].ToString()));//查找这个ID下的所有报修条目
          
         
            DataGrid1.DataBind();
        }

        //********************************************
        //判断事物
        //********************************************
        public void pd()
        {
            // On page 0 the first and previous links (bong, sont) are disabled.
            if (DataGrid1.CurrentPageIndex == 0)
            {
                bong.Enabled = false;
                sont.Enabled = false;
            }
            else
            {
                bong.Enabled = true;
                sont.Enabled = true;
            }


            // On the last page the next and last links (xone, zont) are disabled. A one-page
            // result meets both conditions, so all four links are disabled.
            if (DataGrid1.CurrentPageIndex == DataGrid1.PageCount - 1)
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

        //***********************************
        //页码
        //***********************************
        public void Ys()
        {
            // The index is zero-based, hence the +1. Example: CurrentPageIndex 2 of 5 pages shows
            // 3/5页.
            int pageCount = DataGrid1.PageCount;
            int pageIndex = DataGrid1.CurrentPageIndex + 1;
            yesu.Text = pageIndex.ToString() + "/" + pageCount.ToString() + "页";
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
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.ButTime.Click += new System.EventHandler(this.ButTime_Click);
            this.ButAddTime.Click += new System.EventHandler(this.ButAddTime_Click);
            this.ButDorm.Click += new System.EventHandler(this.ButDorm_Click);
            this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound_1);
            this.Button20.Click += new System.EventHandler(this.Button20_Click);
            this.Button21.Click += new System.EventHandler(this.Button21_Click);
            this.bong.Click += new System.EventHandler(this.bong_Click);
            this.sont.Click += new System.EventHandler(this.sont_Click);
            this.xone.Click += new System.EventHandler(this.xone_Click);
            this.zont.Click += new System.EventHandler(this.zont_Click);
            this.LinkPrevious.Click += new System.EventHandler(this.LinkPrevious_Click);
            this.LinkNext.Click += new System.EventHandler(this.LinkNext_Click);
            this.LinkBong.Click += new System.EventHandler(this.LinkBong_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.LinkZont.Click += new System.EventHandler(this.LinkZont_Click);
            this.ButDelete.Click += new System.EventHandler(this.ButDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        //****************************************
        //转到首页
        //*****************************************
        private void bong_Click(object sender, EventArgs e)
        {
            // The index is set before dg so the bind shows that page; pd and Ys then read the new
            // index.
            DataGrid1.CurrentPageIndex = 0;
            dg();
            pd();
            Ys();
        }

        //*******************************************
        //转上一页
        //*******************************************
        private void sont_Click(object sender, EventArgs e)
        {

            // Guarded so the first page does not move to index -1.
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                dg();
                pd();
                Ys();
            }

        }

        //********************************************
        //去下一页
        //********************************************
        private void xone_Click(object sender, EventArgs e)
        {
            // Guarded so the last page does not move past PageCount - 1.
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                dg();
                pd();
                Ys();
            }
        }

        //********************************************
        //去尾页
        //********************************************
        private void zont_Click(object sender, EventArgs e)
        {
            // The last page is taken from the PageCount of the previous bind.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            dg();
            pd();
            Ys();
        }

        //********************************************
        //选取的查询
        //********************************************
        public void selectDG()
        {
            // Uses whatever text is currently in TextSelect, so paging reruns the same search only
            // while the box is unchanged.
            DataGrid1.DataSource = err.selectBravenor_errByLike(TextSelect.Text);
            DataGrid1.DataBind();
        

            int amountAll = err.selectBravenor_errByLike(TextSelect.Text).Tables[0].Rows.Count;

            // Shows the search view and hides the full-list view.
            Panel1.Visible = true;
            Panel2.Visible = false;
            // Enables the search view's own previous and next links from the page index, as pd
            // does for the full list.
            if (DataGrid1.CurrentPageIndex == 0)
                LinkPrevious.Enabled = false;
            else
                LinkPrevious.Enabled = true;

            if (DataGrid1.CurrentPageIndex == DataGrid1.PageCount - 1)
                LinkNext.Enabled = false;
            else
                LinkNext.Enabled = true;

        }
        
        //**************************************
        //按条件查询
        //**************************************
        private void ButSelect_Click(object sender, EventArgs e)
        {
            // Resets to page 0 so a new search starts on its first page. dg binds the full list
            // first, and selectDG then replaces it with the search result.
            DataGrid1.CurrentPageIndex = 0;
            dg();
            selectDG();
            // Hides the classified view so only the search panel is visible.
            Panel3.Visible = false;
        }

        private void LinkPrevious_Click(object sender, EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                // selectDG rebinds at the new index and refreshes the link states in one call.
                selectDG();

            }
        }

        private void LinkNext_Click(object sender, EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                selectDG();
            }
        }

        /// <summary>
        /// Returns to the full-list view at the current page index and shows only Panel2.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            dg();
            pd();
            Ys();
            Panel1.Visible = false;
            Panel2.Visible = true;
            Panel3.Visible = false;
        }

        private void ButDelete_Click(object sender, EventArgs e)
        {
            // Walks only the items on the current page. Each item must contain CheckBox1 and a
            // Label named id, whose text is the key passed to deletejays_err.
            foreach (DataGridItem di in DataGrid1.Items)
            {
                CheckBox cb = (CheckBox)di.FindControl("CheckBox1");
                Label id = (Label)di.FindControl("id");

                if (cb.Checked)
                    err.deletejays_err(id.Text);
            }

            // Rebinds the full list and refreshes the links and counter, so deleted rows
            // disappear.
            dg();
            pd();
            Ys();
        }

        //*********************************
        //按条件查询
        //*********************************
        private void ButTime_Click(object sender, EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            // Passes Donly, "booking" and the all-repairs text to the classification query. The
            // result is cached for LinkButton1, LinkButton2, LinkBong and LinkZont paging.
            DataSet myds = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "booking", "所有报修");
            DataGrid1.DataSource = myds;//查找这个ID下的所有报修条目
            DataGrid1.DataBind();
            Session["Classification"] = myds;
            Panel3.Visible = true;
            Panel2.Visible = false;
            Panel1.Visible = false;

            // Shows the total row count; for example, 23 rows gives 共有23条记录. Only this handler
            // updates Label4.
            Label4.Text = "共有" + myds.Tables[0].Rows.Count.ToString() + "条记录";
        }

        private void LinkButton2_Click(object sender, EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex > 0)
            {

                DataGrid1.CurrentPageIndex -= 1;
                // The classified views page from the cached DataSet without querying again.
                DataGrid1.DataSource = (DataSet)Session["Classification"];
                DataGrid1.DataBind();
            }
        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                DataGrid1.DataSource = (DataSet)Session["Classification"];
                DataGrid1.DataBind();
            }
        }
        //*****************************************
        //分类二
        //*****************************************
        private void ButAddTime_Click(object sender, EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            // The same flow as ButTime_Click but with "addtime"; Label4 keeps its previous text.
            DataSet myds = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "addtime", "所有报修");
            DataGrid1.DataSource = myds;//查找这个ID下的所有报修条目
            DataGrid1.DataBind();
            Session["Classification"] = myds;
            Panel3.Visible = true;
            Panel1.Visible = false;
            Panel2.Visible = false;

        }

        private void ButDorm_Click(object sender, EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            // The same flow again with "dorm".
            DataSet myds = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()),"dorm","所有报修");
            DataGrid1.DataSource = myds;//查找这个ID下的所有报修条目
            DataGrid1.DataBind();
            Session["Classification"] = myds;
            Panel3.Visible = true;
            Panel1.Visible = false;
            Panel2.Visible = false;
        }

        private void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each status option runs the query with "addtime" and that status text. Options are
            // matched by displayed text, so an unmatched option leaves the grid as it was but
            // still switches to Panel3.
            if (DropDownList1.SelectedItem.Text == "已处理")
            {
                DataSet d = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "addtime", "已处理");
                // This branch caches before binding and the others bind first; the outcome is the
                // same.
                Session["Classification"] = d;
                DataGrid1.CurrentPageIndex = 0;
                DataGrid1.DataSource = (DataSet)Session["Classification"];
                DataGrid1.DataBind();
            }

            if (DropDownList1.SelectedItem.Text == "未处理")
            {
                DataGrid1.CurrentPageIndex = 0;
                DataSet d = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "addtime", "未处理");
                DataGrid1.DataSource = d;
                DataGrid1.DataBind();
                Session["Classification"] = d;
            }


            if (DropDownList1.SelectedItem.Text == "已回复")
            {
                DataGrid1.CurrentPageIndex = 0;
                DataSet d = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "addtime", "已回复");
                DataGrid1.DataSource = d;
                DataGrid1.DataBind();
                Session["Classification"] = d;
            }


            if (DropDownList1.SelectedItem.Text == "未回复")
            {
                DataGrid1.CurrentPageIndex = 0;
                DataSet d = err.selectBravenor_errClassification(int.Parse(Session["Donly"].ToString()), "addtime", "未回复");
                DataGrid1.DataSource = d;
                DataGrid1.DataBind();
                Session["Classification"] = d;
            }


            // Every selection ends in the classified view, whichever branch ran.
            Panel3.Visible = true;
            Panel2.Visible = false;
            Panel1.Visible = false;

        }

        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {

        }

        private void LinkBong_Click(object sender, EventArgs e)
        {
            // Jumps to the first page of the cached classified result.
            DataGrid1.CurrentPageIndex = 0;
            DataGrid1.DataSource = (DataSet)Session["Classification"];
            DataGrid1.DataBind();
        }

        private void LinkZont_Click(object sender, EventArgs e)
        {
            // Jumps to the last page, using the PageCount of the previous bind.
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            DataGrid1.DataSource = (DataSet)Session["Classification"];
            DataGrid1.DataBind();
        }

        private void DataGrid1_ItemDataBound_1(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // Cells 8 and 9 are boolean columns shown as 否 or 是; their text must parse as a
                // boolean, or Convert.ToBoolean throws a FormatException.
                if (Convert.ToBoolean(e.Item.Cells[8].Text) == false)
                    e.Item.Cells[8].Text = "否";
                else
                    e.Item.Cells[8].Text = "是";

                if (Convert.ToBoolean(e.Item.Cells[9].Text) == false)
                    e.Item.Cells[9].Text = "否";
                else
                    e.Item.Cells[9].Text = "是";

                // Saves the row's colour in the script variable c, so onmouseout can restore it.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
            }
        }

        private void Button20_Click(object sender, EventArgs e)
        {
            // The same delete loop as ButDelete_Click, but without the confirm prompt that
            // Page_Load adds to ButDelete.
            foreach (DataGridItem di in DataGrid1.Items)
            {
                CheckBox cb = (CheckBox)di.FindControl("CheckBox1");
                Label id = (Label)di.FindControl("id");

                if (cb.Checked)
                    err.deletejays_err(id.Text);
            }

            // Returns to the full list at the current page index after deleting.
            dg();
            pd();
            Ys();
        }

        private void Button21_Click(object sender, EventArgs e)
        {


            // The same delete loop again, also with no confirm prompt.
            foreach (DataGridItem di in DataGrid1.Items)
            {
                CheckBox cb = (CheckBox)di.FindControl("CheckBox1");
                Label id = (Label)di.FindControl("id");

                if (cb.Checked)
                    err.deletejays_err(id.Text);
            }

            // Rebinds the full list, then refreshes the link states and the page counter.
            dg();
            pd();
            Ys();
        }

}
}
