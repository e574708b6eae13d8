/*
 * Edits one error record chosen by the id query value. Each error type is shown as a DataList item
 * with a check box list of its sub-types; the sub-types named in the record are ticked, and the
 * status radio buttons, answer, name and title are filled in. On the first request Page_Load calls
 * JDlist1, then ListDG, then JDlist. JDlist must come after ListDG because it walks the items that
 * the bind created. Saving joins the ticked sub-type names with the '、' separator, sends them with
 * the posted content1 field and two flags to the data object, then redirects by role.
 */
namespace err.renveRio
{
    using err.cc;
    using err.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class err_search_arranges : Page
    {
        /// <summary>
        /// Data object used to delete and update the record.
        /// </summary>
        public bravenor_err ja = new bravenor_err();
        protected Label booking;
        /// <summary>
        /// Filled with the record's other field by JDlist1 just before Page.DataBind().
        /// </summary>
        public string CC;
        /// <summary>
        /// One connection is created with the page and shared by every query here;
        /// SqlDataAdapter.Fill opens and closes it for each call when it starts closed.
        /// </summary>
        public SqlConnection conCity = DB.creatCon();
        protected DataList DataList1;
        protected RadioButton key2;
        protected RadioButton key2B;
        protected TextBox TextKey3;
        protected Button Butupdate;
        protected Button delete;
        protected TextBox TextName;
        protected Button Quest;
        protected TextBox txtTitle;

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Runs once per type row during ListDG's bind. It looks up the type's id by the name in
        /// Label1, then loads the sub-types whose pid equals that id into the row's check box list
        /// (text type1, value id).
        /// </summary>
        private void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataSet dataSet = new DataSet();
            DataSet typeSet = new DataSet();
            Label label = (Label) e.Item.FindControl("Label1");
            CheckBoxList list = (CheckBoxList) e.Item.FindControl("CheckBoxList1");
            SqlDataAdapter typeAdapter = new SqlDataAdapter("select * from bravenor_err_type where type=@type", this.conCity);
            typeAdapter.SelectCommand.Parameters.AddWithValue("@type", label.Text);
            typeAdapter.Fill(typeSet);
            // Rows[0] needs at least one type with that exact name; if several rows match, the
            // first one's id is used.
            new SqlDataAdapter("select * from bravenor_err_type1 where pid='" + int.Parse(typeSet.Tables[0].Rows[0]["id"].ToString()) + "'", this.conCity).Fill(dataSet);
            list.DataSource = dataSet;
            list.DataTextField = "type1";
            list.DataValueField = "id";
            list.DataBind();
            dataSet.Clear();
        }

        /// <summary>
        /// Deletes the record named by the id query value, then returns to the list page for the
        /// current role.
        /// </summary>
        private void delete_Click(object sender, EventArgs e)
        {
            this.ja.deletejays_err(base.Request.QueryString["id"].ToString());
            if (Session["adminClass"].ToString() == "管理员")
            {
                base.Response.Redirect("Manager_err_manage.aspx");
            }
            else
            {
                base.Response.Redirect("err_manage.aspx");
            }
        }

        private void InitializeComponent()
        {
            this.DataList1.ItemDataBound += new DataListItemEventHandler(this.DataList1_ItemDataBound);
            this.Butupdate.Click += new EventHandler(this.Butupdate_Click);
            this.delete.Click += new EventHandler(this.delete_Click);
            this.Quest.Click += new EventHandler(this.Quest_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Checks the session and the id, then loads the record and copies its fields into the
        /// controls already bound by ListDG.
        /// </summary>
        public void JDlist()
        {
            // Enters this branch if any session key or the id query value is missing.
            if (((((Session["schoolname"] == null) || (Session["Subjects"] == null)) || ((Session["truename"] == null) || (Session["AdminID"] == null))) || (((Session["power"] == null) || (Session["id"] == null)) || ((Session["adminClass"] == null) || (Session["Donly"] == null)))) || (base.Request.QueryString["id"] == null))
            {
                if ((((Session["schoolname"] == null) || (Session["Subjects"] == null)) || ((Session["truename"] == null) || (Session["AdminID"] == null))) || ((((Session["power"] == null) || (Session["id"] == null)) || ((Session["adminClass"] == null) || (Session["Donly"] == null))) || base.Request.QueryString["id"] != null))
                {
                    base.Response.Write("<script languge='javascript'>alert('你已经很久没操作了！');</script>");
                    base.Response.Write("<script language='jscript'>");
                    base.Response.Write("top.window.location='Man_Log.aspx';");
                    base.Response.Write("</script>");
                }
                else
                {
                    base.Response.Redirect("err_manage.aspx");
                }
            }
            else if (base.Request.QueryString["id"].ToString() == "")
            {
                // An empty id returns to the list page before any parsing.
                base.Response.Redirect("err_manage.aspx");
            }
            else
            {
                DataSet dataSet = new DataSet();
                // int.Parse throws on a non-numeric id, and Page_Load's catch turns that into the
                // error-page redirect.
                new SqlDataAdapter("select * from bravenor_err where id='" + int.Parse(base.Request.QueryString["id"].ToString()) + "'", this.conCity).Fill(dataSet);
                // The err field holds sub-type names joined by '、'. For example "A、B、" splits into
                // "A", "B" and an empty piece, and the empty piece matches no box.
                string[] errTypes = dataSet.Tables[0].Rows[0]["err"].ToString().Split(new char[] { '、' });
                int length = errTypes.Length;
                foreach (DataListItem item in DataList1.Items)
                {
                    CheckBoxList list = (CheckBoxList) item.FindControl("CheckBoxList1");
                    for (int j = 0; j < list.Items.Count; j++)
                    {
                        // Each box is cleared first and then ticked if its text equals any stored
                        // name, so the final state reflects only the record.
                        list.Items[j].Selected = false;
                        for (int k = 0; k <= length - 1; k++)
                        {
                            if (list.Items[j].Text == errTypes[k].ToString())
                            {
                                list.Items[j].Selected = true;
                            }
                        }
                    }
                }
                // Both radio buttons are set as a pair so that exactly one is checked; the cast
                // throws if key2 is DBNull.
                bool handled = (bool) dataSet.Tables[0].Rows[0]["key2"];
                booking.Text = dataSet.Tables[0].Rows[0]["booking"].ToString();
                if (handled)
                {
                    this.key2.Checked = true;
                    this.key2B.Checked = false;
                }
                else
                {
                    this.key2B.Checked = true;
                    this.key2.Checked = false;
                }
                // The stored answer is shown only when key3 is set; otherwise the box is left
                // empty.
                if ((bool) dataSet.Tables[0].Rows[0]["key3"])
                {
                    this.TextKey3.Text = dataSet.Tables[0].Rows[0]["answer"].ToString();
                }
                else
                {
                    this.TextKey3.Text = "";
                }
                this.TextName.Text = dataSet.Tables[0].Rows[0]["name"].ToString();
                this.txtTitle.Text = dataSet.Tables[0].Rows[0]["Title"].ToString();
            }
        }

        /// <summary>
        /// Called only when id is present and non-empty (see Page_Load). Page.DataBind binds every
        /// control on the page, and ListDG rebinds DataList1 afterwards with the type data.
        /// </summary>
        public void JDlist1()
        {
            DataSet dataSet = new DataSet();
            new SqlDataAdapter("select other from bravenor_err where id='" + int.Parse(base.Request.QueryString["id"].ToString()) + "'", this.conCity).Fill(dataSet);
            this.CC = dataSet.Tables[0].Rows[0]["other"].ToString();
            Page.DataBind();
        }

        /// <summary>
        /// Binds all types; during this DataBind, DataList1_ItemDataBound fills each item's check
        /// boxes.
        /// </summary>
        public void ListDG()
        {
            DataSet dataSet = new DataSet();
            new SqlDataAdapter("select * from bravenor_err_type", this.conCity).Fill(dataSet);
            this.DataList1.DataSource = dataSet;
            this.DataList1.DataBind();
            dataSet.Clear();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            bool sessionMissing = false;
            try
            {
                if ((((Session["schoolname"] != null) && (Session["Subjects"] != null)) && ((Session["truename"] != null) && (Session["AdminID"] != null))) && (((Session["power"] != null) && (Session["id"] != null)) && ((Session["adminClass"] != null) && (Session["Donly"] != null))))
                {
                    // First request only. On a postback the lists and ticks come back from view
                    // state, so rebuilding here would wipe the user's choices before
                    // Butupdate_Click reads them.
                    if (!base.IsPostBack)
                    {
                        if ((base.Request.QueryString["id"] != null) && (base.Request.QueryString["id"].ToString() != "")) this.JDlist1();
                        this.ListDG();
                        this.JDlist();
                    }
                    // The delete button asks for confirmation in the browser, and cancelling the
                    // dialog stops the postback.
                    this.delete.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                }
                else
                {
                    sessionMissing = true;
                    base.Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                    base.Response.Write("<script language='jscript'>");
                    base.Response.Write("top.window.location='Man_Log.aspx';");
                    base.Response.Write("</script>");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.Redirect and Response.End abort the thread. Rethrowing here keeps the
                // general catch from replacing them with the error-page redirect.
                throw;
            }
            catch
            {
                base.Response.Redirect("Myerr.aspx");
            }
            // Response.End runs outside the try so that its thread abort does not reach the
            // catches.
            if (sessionMissing)
            {
                base.Response.End();
            }
        }

        /// <summary>
        /// Leaves without saving and returns to the list page for the current role.
        /// </summary>
        private void Quest_Click(object sender, EventArgs e)
        {
            if (Session["adminClass"].ToString() == "管理员")
            {
                base.Response.Redirect("Manager_err_manage.aspx");
            }
            else
            {
                base.Response.Redirect("err_manage.aspx");
            }
        }

        /// <summary>
        /// Builds the update from the controls: handled is 1 when key2 is checked, and replied is 1
        /// when the answer box has any text.
        /// </summary>
        private void Butupdate_Click(object sender, EventArgs e)
        {
            DataSet dataSet = new DataSet();
            new SqlDataAdapter("select * from bravenor_err where id='" + int.Parse(base.Request.QueryString["id"].ToString()) + "'", this.conCity).Fill(dataSet);
            int handled = 0;
            int replied = 0;
            if (this.key2.Checked)
            {
                handled = 1;
            }
            if (this.TextKey3.Text != "")
            {
                replied = 1;
            }
            string errText = "";
            foreach (DataListItem item in this.DataList1.Items)
            {
                CheckBoxList list = (CheckBoxList) item.FindControl("CheckBoxList1");
                for (int j = 0; j < list.Items.Count; j++)
                {
                    if (list.Items[j].Selected)
                    {
                        // Each ticked name is put in front of the string with a trailing
                        // separator. Ticking A and then B gives "B、A、", which JDlist splits back
                        // into B, A and an empty piece.
                        errText = list.Items[j].Text + "、" + errText;
                    }
                }
            }
            // content1 is read by name from the raw posted form and is null if no field with that
            // name was posted.
            this.ja.updateBravenor_err2(base.Request.QueryString["id"].ToString(), errText, base.Request.Form["content1"], this.TextKey3.Text, handled, replied);
            if (Session["adminClass"].ToString() == "管理员")
            {
                base.Response.Redirect("Manager_err_manage.aspx");
            }
            else
            {
                base.Response.Redirect("err_manage.aspx");
            }
        }
    }
}
