/*
 * Shows the logged-in user's rows of the froum table in a paged DataGrid, where each row can be
 * deleted or opened. Session["name"] gates the page and is also the TureName filter used by dg,
 * which runs a fresh query every time it is called. DataGridDataSouece binds the grid and writes
 * the record-count and page labels. Feng then sets which pager buttons are enabled and whether the
 * grid panel or Label1 is shown. The paging and delete handlers change CurrentPageIndex first and
 * then call DataGridDataSouece.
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

namespace err
{
    public class ManagementForum : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton LBtnFirst;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton xyy;
        protected System.Web.UI.WebControls.LinkButton zhyy;
        protected System.Web.UI.WebControls.Label gy;
        protected System.Web.UI.WebControls.Label myjr;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        public froum froum = new froum();
        public bbs_user user = new bbs_user();

        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Label Label1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a session name the page writes an alert script that sends the browser to the
            // index page, and Response.End stops the rest of the request.
            if (Session["name"] != null)
            {
                if (!IsPostBack)
                    DataGridDataSouece();
                // Feng runs on every request, postbacks included, so the pager buttons follow the
                // page index the grid keeps between requests.
                Feng();
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
            }
        }
        public DataSet dg()
        {
            SqlConnection conCity = DB.creatCon();
            DataSet dss = new DataSet();
            // The name is passed as the @name parameter, not joined into the SQL text.
            SqlDataAdapter adpt = new SqlDataAdapter("select * from froum where TureName=@name", conCity);
            adpt.SelectCommand.Parameters.Add(new SqlParameter("@name", Session["name"].ToString()));
            adpt.Fill(dss);
            return dss;
        }
        public void DataGridDataSouece()
        {
            if (Session["name"] != null)
            {
                try
                {
                    DataGrid1.DataSource = dg();
                    DataGrid1.DataBind();
                    // dg is queried again here only to count all matching rows, not just the rows
                    // on the current page.
                    myjr.Text = "总" + dg().Tables[0].Rows.Count + "条记录";
                    int pageIndex = DataGrid1.CurrentPageIndex + 1;
                    // CurrentPageIndex is zero-based, so the label shows one more: index 0 of 4
                    // pages gives "1/4页".
                    gy.Text = pageIndex.ToString() + "/" + DataGrid1.PageCount.ToString() + "页";
                    Feng();
                }
                catch (Exception o)
                {
                    // Any failure while binding shows the account-removed alert and sends the user
                    // to the index page.
                    o.GetBaseException();
                    Response.Write("<script languge=javascript'>alert('对不起，您的帐号已被删除，请从新注册！谢谢');window.location.href='../index.aspx'</script>");
                }
            }
            else
            {
                Session.Clear();
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
            }
        }
        public void Feng()
        {

            try
            {
                // If this lookup or dg throws, the catch below shows the timeout alert and
                // redirects.
                DataSet ddss = user.selectBbs_userByname(Session["name"].ToString().Trim());
                DataSet dss = dg();
                // On the first page LBtnFirst and xyy, whose handlers move to the first and
                // previous page, are disabled.
                if (DataGrid1.CurrentPageIndex == 0)
                {
                    LBtnFirst.Enabled = false;
                    xyy.Enabled = false;
                }
                else
                {
                    LBtnFirst.Enabled = true;
                    xyy.Enabled = true;
                }
                // On the last page LinkButton1 and zhyy (next and last) are disabled. With a
                // single page both this branch and the one above apply, so all four buttons are
                // off.
                if (DataGrid1.CurrentPageIndex == DataGrid1.PageCount - 1)
                {
                    LinkButton1.Enabled = false;
                    zhyy.Enabled = false;
                }
                else
                {
                    LinkButton1.Enabled = true;
                    zhyy.Enabled = true;
                }
                // With no rows the grid panel is hidden and Label1 is shown instead.
                if (dss.Tables[0].Rows.Count == 0)
                {
                    Panel1.Visible = false;
                    Label1.Visible = true;
                }
                else
                {
                    Panel1.Visible = true;
                    Label1.Visible = false;
                }
            }
            catch (Exception o)
            {
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
                o.GetBaseException();
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.LBtnFirst.Click += new System.EventHandler(this.LBtnFirst_Click);
            this.xyy.Click += new System.EventHandler(this.xyy_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.zhyy.Click += new System.EventHandler(this.zhyy_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "text")
            {
                // The "text" command reads the LinkText button in the clicked row. It passes that
                // button's text and cell 6 through the session to selectForum.aspx.
                System.Web.UI.WebControls.LinkButton t = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkText");
                Session["ForumText"] = t.Text;
                Session["Answer"] = e.Item.Cells[6].Text;
                Response.Redirect("selectForum.aspx");
            }
        }

        private void zhyy_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            DataGridDataSouece();
        }

        private void LBtnFirst_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            DataGridDataSouece();
        }

        private void xyy_Click(object sender, System.EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex -= 1;
                DataGridDataSouece();
            }
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                DataGridDataSouece();
            }
        }


        private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            try
            {
                // Cell 0 of the row is taken as the row's id and must parse as an integer;
                // otherwise Int32.Parse throws into the catch.
                froum.DeleteFroumById(Int32.Parse(e.Item.Cells[0].Text));
                // If the deleted row was the only one left on the last page, the grid steps back a
                // page. With PageSize 10 and 10 rows left, index 1 gives 10 >= 10, so the index
                // becomes 0.
                if (DataGrid1.CurrentPageIndex > 0 && DataGrid1.CurrentPageIndex * DataGrid1.PageSize >= dg().Tables[0].Rows.Count)
                    DataGrid1.CurrentPageIndex -= 1;
                DataGridDataSouece();
            }
            catch (Exception b)
            {
                // On any failure the grid jumps to its last page and rebinds.
                DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
                DataGridDataSouece();
                b.GetBaseException();
            }

        }

        private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            foreach (System.Web.UI.WebControls.TableCell tbc in e.Item.Cells)
            {
                if (tbc.Controls.Count > 0)
                {
                    foreach (Control c in tbc.Controls)
                    {

                        // The grid's built-in link buttons are matched by the type name that
                        // ToString returns, and only Delete buttons get the confirm prompt. A
                        // false answer from confirm cancels the postback.
                        if (c.ToString() == "System.Web.UI.WebControls.DataGridLinkButton")
                        {

                            System.Web.UI.WebControls.LinkButton l = (System.Web.UI.WebControls.LinkButton)c;
                            if (l.CommandName == "Delete")
                                l.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                        }
                    }
                }
            }
        }

        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are changed; header, footer and pager rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Cell 3 must hold text that Convert.ToBoolean accepts, such as "True" or "False",
                // and it is shown as 否 or 是 instead.
                if (!Convert.ToBoolean(e.Item.Cells[3].Text))
                    e.Item.Cells[3].Text = "否";
                else
                    e.Item.Cells[3].Text = "是";
                // The row's old background colour is saved in the script variable c on mouseover
                // and put back on mouseout.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");

            }
        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }

    }
}
