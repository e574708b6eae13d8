/*
 * Lists forum posts in a paged DataGrid, lets an administrator delete a post or open it for reply,
 * and drives four paging link buttons. Page_Load checks eight session keys and binds on the first
 * request. Every later change, a delete or a page move, rebinds through DataGridDataSource, which
 * also enables or disables the first/previous buttons (Dont, Sone) and the next/last buttons
 * (Xone, Zone) from the current page index. The row handlers rely on fixed column positions: cell
 * 0 holds the post id, 1 the name, 5 a boolean flag, 10 the content and 11 the answer.
 */
namespace err.pellerix
{
    using err.cc;
    using err.GLOBAL;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class FroumManagement : Page
    {
        protected LinkButton Dont;
        /// <summary>
        /// Data object behind every list and delete call on this page.
        /// </summary>
        public froum froum = new froum();
        protected LinkButton Sone;
        protected LinkButton Xone;
        protected LinkButton Zone;
        protected DataGrid DataGrid1;
        protected Label LaErr;

        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is subscribed before the
        /// Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Deletes the row's post and rebinds so the paging buttons match the new row count.
        /// </summary>
        private void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            try
            {
                // Cell 0 is parsed as the post id; non-numeric text throws and falls into the
                // catch.
                this.froum.DeleteFroumById(int.Parse(e.Item.Cells[0].Text));
                this.DataGridDataSource();
            }
            catch (Exception exception)
            {
                // On any failure the grid moves to its last page and rebinds, so a page still
                // renders.
                this.DataGrid1.CurrentPageIndex = this.DataGrid1.PageCount - 1;
                this.DataGridDataSource();
                exception.GetBaseException();
            }
        }

        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Only the custom "oprater" command is handled here; the built-in Delete command is
            // routed to DataGrid1_DeleteCommand.
            if (e.CommandName == "oprater")
            {
                // FroumReply.aspx picks up the selected post from these session keys, so they are
                // set before the redirect.
                Session["name"] = e.Item.Cells[1].Text;
                Session["Content"] = e.Item.Cells[10].Text;
                Session["FroumId"] = e.Item.Cells[0].Text;
                // An empty cell renders as the &nbsp; entity; stripping it passes an unanswered
                // post on as an empty string.
                Session["Answer"] = e.Item.Cells[11].Text.Replace("&nbsp;", "");
                base.Response.Redirect("FroumReply.aspx");
            }
        }

        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry the boolean cell and
            // the hover script.
            if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
            {
                // Convert.ToBoolean accepts only "True"/"False" text (case-insensitive) and throws
                // on anything else; the value is replaced by a yes or no word.
                if (!Convert.ToBoolean(e.Item.Cells[5].Text))
                {
                    e.Item.Cells[5].Text = "否";
                }
                else
                {
                    e.Item.Cells[5].Text = "是";
                }
                // On mouseover the row's colour is saved in the browser-global variable c, and
                // mouseout restores it.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
            }
        }

        /// <summary>
        /// Raised for every row each time the grid builds its controls, postbacks included, so the
        /// confirm prompt is reattached whenever the rows are recreated.
        /// </summary>
        private void DataGrid1_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            System.Collections.IEnumerator enumerator = e.Item.Cells.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    TableCell cell = (TableCell) enumerator.Current;
                    if (cell.Controls.Count > 0)
                    {
                        foreach (Control control in cell.Controls)
                        {
                            // The type-name string is compared because the grid's link button
                            // class is not public. Only buttons with the Delete command get the
                            // confirm; a false return from the dialog cancels the postback.
                            if (control.ToString() == "System.Web.UI.WebControls.DataGridLinkButton")
                            {
                                LinkButton button = (LinkButton) control;
                                if (button.CommandName == "Delete")
                                {
                                    button.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Chooses the query by role, binds, then sets the paging buttons. Example with 3 pages: at
        /// index 0 first/previous are disabled and next/last enabled; at index 2 next/last are
        /// disabled.
        /// </summary>
        public void DataGridDataSource()
        {
            // Handlers only reach this after Page_Load's session check has passed, so these
            // session values are non-null. The role tested here sees posts for its own school and
            // subject; any other role sees every post.
            if (Session["adminClass"].ToString() == "物业经理")
            {
                this.DataGrid1.DataSource = this.froum.selectFroumBySchoolOrSubject(Session["schoolname"].ToString(), Session["Subjects"].ToString());
                this.DataGrid1.DataBind();
            }
            else
            {
                this.DataGrid1.DataSource = this.froum.selectFroum();
                this.DataGrid1.DataBind();
            }
            if (this.DataGrid1.CurrentPageIndex == 0)
            {
                this.Dont.Enabled = false;
                this.Sone.Enabled = false;
            }
            else
            {
                this.Dont.Enabled = true;
                this.Sone.Enabled = true;
            }
            // With a single page both tests match, so all four buttons end up disabled.
            if (this.DataGrid1.CurrentPageIndex == (this.DataGrid1.PageCount - 1))
            {
                this.Xone.Enabled = false;
                this.Zone.Enabled = false;
            }
            else
            {
                this.Xone.Enabled = true;
                this.Zone.Enabled = true;
            }
        }

        private void Dont_Click(object sender, EventArgs e)
        {
            this.DataGrid1.CurrentPageIndex = 0;
            this.DataGridDataSource();
        }

        private void InitializeComponent()
        {
            this.DataGrid1.ItemCreated += new DataGridItemEventHandler(this.DataGrid1_ItemCreated);
            this.DataGrid1.ItemCommand += new DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
            this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.Dont.Click += new EventHandler(this.Dont_Click);
            this.Sone.Click += new EventHandler(this.Sone_Click);
            this.Xone.Click += new EventHandler(this.Xone_Click);
            this.Zone.Click += new EventHandler(this.Zone_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Runs before the click and grid events, so its session check also guards them.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            bool sessionMissing = false;
            try
            {
                // All eight keys must be present; if any one is missing the session is treated as
                // lost.
                if ((((Session["schoolname"] != null) && (Session["Subjects"] != null)) && ((Session["truename"] != null) && (Session["AdminID"] != null))) && (((Session["power"] != null) && (Session["id"] != null)) && ((Session["adminClass"] != null) && (Session["Donly"] != null))))
                {
                    // Binds only on the first request; postbacks restore the grid from view state,
                    // and the event handlers rebind when needed.
                    if (!base.IsPostBack)
                    {
                        this.DataGridDataSource();
                    }
                }
                else
                {
                    // The script alerts the user and sends the top frame to the login page. The
                    // flag defers Response.End until after the try, because End aborts the thread
                    // and the catch below would turn that abort into an error-page redirect.
                    sessionMissing = true;
                    base.Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                    base.Response.Write("<script language='jscript'>");
                    base.Response.Write("top.window.location='Man_Log.aspx';");
                    base.Response.Write("</script>");
                }
            }
            catch
            {
                // Any exception while checking or binding sends the user to the error page.
                base.Response.Redirect("Myerr.aspx");
            }
            if (sessionMissing)
            {
                base.Response.End();
            }
        }

        private void Sone_Click(object sender, EventArgs e)
        {
            // Keeps the index at zero or above.
            if (this.DataGrid1.CurrentPageIndex > 0)
            {
                this.DataGrid1.CurrentPageIndex--;
                this.DataGridDataSource();
            }
        }

        private void Xone_Click(object sender, EventArgs e)
        {
            // Keeps the index at PageCount - 1 or below.
            if (this.DataGrid1.CurrentPageIndex < (this.DataGrid1.PageCount - 1))
            {
                this.DataGrid1.CurrentPageIndex++;
                this.DataGridDataSource();
            }
        }

        private void Zone_Click(object sender, EventArgs e)
        {
            // PageCount comes from the last bind; for example, with 4 pages the index becomes 3.
            this.DataGrid1.CurrentPageIndex = this.DataGrid1.PageCount - 1;
            this.DataGridDataSource();
        }
    }
}
