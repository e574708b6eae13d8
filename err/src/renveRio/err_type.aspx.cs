/*
 * Maintains a two-level catalogue of error types. Top-level types are rows of bravenor_err_type
 * keyed by the type column, and sub-types are rows of bravenor_err_type1 keyed by type1 and linked
 * to a parent by pid. Choosing a type in DataList1 opens Panel3 to rename or delete it and shows
 * its sub-types in DataList2 inside Panel1. Choosing a sub-type fills Laws with its name and pit
 * with its id for BuLaws and buDelete. Panel4 adds a type, and Panel2 adds a sub-type under the
 * type picked in DropSmall. The selected ids live only in the id1 and pit labels, which carry them
 * across postbacks in view state, so each edit handler depends on an earlier selection click.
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

    public class err_type : Page
    {
        protected Panel Panel1;
        protected DataList DataList2;
        protected TextBox Laws;
        protected Button BuLaws;
        protected Button buDelete;
        protected Label pit;
        protected Label err;
        protected LinkButton Add;
        protected Panel Panel2;
        protected Button buttadd;
        protected Button Btncancel;
        protected DropDownList DropSmall;
        protected TextBox TextCategory;
        protected Button Butncancel2;
        protected TextBox TextBigClass;
        protected Button ButtBigClass;
        protected Button ButtncancelBigClass;
        protected Panel Panel3;
        protected Label id1;
        protected Button ButtdeleteBig;
        protected LinkButton LinkAdd;
        protected Panel Panel5;
        protected Panel Panel4;
        protected TextBox Textadd;
        protected Button ButtaddBing;
        protected Button Btncancel3;
        protected DataList DataList1;

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Adds a type only when the name is non-empty and no existing type has exactly that name;
        /// empty input does nothing and shows no message.
        /// </summary>
        private void ButtaddBing_Click(object sender, EventArgs e)
        {
            if (this.Textadd.Text != "")
            {
                DataSet dataSet = new DataSet();
                SqlConnection conCity = DB.creatCon();
                SqlDataAdapter adapter = new SqlDataAdapter("select * from bravenor_err_type where type=@type", conCity);
                adapter.SelectCommand.Parameters.AddWithValue("@type", this.Textadd.Text);
                adapter.Fill(dataSet);
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    new bravenor_err_type().addBravenor_err_type(this.Textadd.Text);
                    base.Response.Write("<script languge=javascript'>alert('添加成功');</script>");
                    // DG rebinds both the list and the drop-down so the new type appears in each.
                    this.DG();
                    this.err.Visible = false;
                    dataSet.Clear();
                    this.Panel4.Visible = false;
                }
                else
                {
                    this.err.Text = "这个名字已经被人使用过了";
                    this.err.Visible = true;
                }
            }
        }

        /// <summary>
        /// Deletes the sub-type whose id is in pit. Laws is non-empty only after a DataList2
        /// selection has filled both Laws and pit, and int.Parse throws if pit holds no number.
        /// </summary>
        private void buDelete_Click(object sender, EventArgs e)
        {
            if (this.Laws.Text != "")
            {
                new bravenor_err_type1().deleteBravenor_err_type1(int.Parse(this.pit.Text));
                base.Response.Write("<script languge=javascript'>alert('删除成功');</script>");
                this.err.Visible = false;
                // After success the edit controls are hidden and cleared, so the next edit needs a
                // fresh selection.
                this.Panel1.Visible = false;
                this.Laws.Visible = false;
                this.BuLaws.Visible = false;
                this.buDelete.Visible = false;
                this.Btncancel.Visible = false;
                this.Laws.Text = "";
                this.pit.Text = "";
            }
            else
            {
                this.err.Text = "不能为空";
                this.err.Visible = true;
            }
        }

        /// <summary>
        /// Renames the selected sub-type; the boolean returned by the data object chooses between
        /// the success path and the name-in-use message.
        /// </summary>
        private void BuLaws_Click(object sender, EventArgs e)
        {
            if (this.Laws.Text != "")
            {
                bravenor_err_type1 type = new bravenor_err_type1();
                if (type.updateBravenor_err_type1(int.Parse(this.pit.Text), this.Laws.Text))
                {
                    type.updateBravenor_err_type1(int.Parse(this.pit.Text), this.Laws.Text);
                    base.Response.Write("<script languge=javascript'>alert('修改成功');</script>");
                    this.err.Visible = false;
                    this.Panel1.Visible = false;
                    this.Laws.Visible = false;
                    this.BuLaws.Visible = false;
                    this.buDelete.Visible = false;
                    this.Btncancel.Visible = false;
                    this.Laws.Text = "";
                    this.pit.Text = "";
                }
                else
                {
                    this.err.Text = "这个名字已经被人用过了";
                    this.err.Visible = true;
                }
            }
            else
            {
                this.err.Text = "不能为空";
                this.err.Visible = true;
            }
        }

        /// <summary>
        /// Closes the add-type panel and clears its input and message.
        /// </summary>
        private void Btncancel3_Click(object sender, EventArgs e)
        {
            this.Textadd.Text = "";
            this.err.Text = "";
            this.Panel4.Visible = false;
        }

        /// <summary>
        /// Renames the type whose id is in id1. Any existing row with the new exact name blocks the
        /// change, including the type being renamed, so resubmitting its current name shows the
        /// name-in-use message.
        /// </summary>
        private void ButtBigClass_Click(object sender, EventArgs e)
        {
            DataSet dataSet = new DataSet();
            bravenor_err_type type = new bravenor_err_type();
            SqlDataAdapter adapter = new SqlDataAdapter("select * from bravenor_err_type where type=@type", DB.creatCon());
            adapter.SelectCommand.Parameters.AddWithValue("@type", this.TextBigClass.Text);
            adapter.Fill(dataSet);
            // The duplicate lookup above has already run, but its result is used only when the
            // text is non-empty.
            if (this.TextBigClass.Text != "")
            {
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    type.updateBravenor_err_type(int.Parse(this.id1.Text), this.TextBigClass.Text);
                    base.Response.Write("<script languge=javascript'>alert('修改成功');</script>");
                    this.DG();
                    this.err.Visible = false;
                    dataSet.Clear();
                    this.Panel3.Visible = false;
                }
                else
                {
                    this.err.Text = "这个名字已经被人使用过了";
                    this.err.Visible = true;
                }
            }
            else
            {
                this.err.Text = "请正确的输入";
                this.err.Visible = true;
            }
        }

        /// <summary>
        /// Deletes the type in id1. The name box is non-empty only after DataList1_ItemCommand has
        /// copied the chosen type's name into it.
        /// </summary>
        private void ButtdeleteBig_Click(object sender, EventArgs e)
        {
            if (this.TextBigClass.Text != "")
            {
                new bravenor_err_type().deleteBravenor_err_type(int.Parse(this.id1.Text));
                base.Response.Write("<script languge=javascript'>alert('删除成功');</script>");
                this.TextBigClass.Text = "";
                this.id1.Text = "";
                this.Textadd.Text = "";
                // Rebinds so the deleted type leaves both the list and the drop-down.
                this.DG();
                this.Panel3.Visible = false;
            }
            else
            {
                base.Response.Write("<script languge='javascript'>alert('删除时名称不能为空！');</script>");
            }
        }

        /// <summary>
        /// Closes the sub-type panel along with the type panel, since DataList1_ItemCommand opens
        /// the two together.
        /// </summary>
        private void ButtncancelBigClass_Click(object sender, EventArgs e)
        {
            this.Panel3.Visible = false;
            this.Panel1.Visible = false;
            this.Laws.Text = "";
            this.TextBigClass.Text = "";
        }

        /// <summary>
        /// Bound to Btncancel. Hides the sub-type edit controls and clears the selected name and
        /// id.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            this.err.Visible = false;
            this.Panel1.Visible = false;
            this.Laws.Visible = false;
            this.BuLaws.Visible = false;
            this.buDelete.Visible = false;
            this.Laws.Text = "";
            this.pit.Text = "";
        }

        /// <summary>
        /// Bound to Butncancel2. Closes the add-sub-type panel and resets the same sub-type edit
        /// fields.
        /// </summary>
        private void cancel1_Click(object sender, EventArgs e)
        {
            this.err.Visible = false;
            this.Panel2.Visible = false;
            this.Laws.Visible = false;
            this.BuLaws.Visible = false;
            this.buDelete.Visible = false;
            this.Laws.Text = "";
            this.pit.Text = "";
        }

        /// <summary>
        /// Handles any command in a type row. It reads the row's id label and takes the type name
        /// from the LinkDCompetence link button, loads that type's sub-types into DataList2, and
        /// opens Panels 1 and 3.
        /// </summary>
        private void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
        {
            bravenor_err_type1 type = new bravenor_err_type1();
            Label label = (Label) e.Item.FindControl("id");
            LinkButton button = (LinkButton) e.Item.FindControl("LinkDCompetence");
            this.TextBigClass.Text = button.Text;
            this.DataList2.DataSource = type.selectBravenor_err_type1ById(int.Parse(label.Text));
            this.DataList2.DataBind();
            this.Panel1.Visible = true;
            this.Panel3.Visible = true;
            this.id1.Text = label.Text;
            // id1 stays hidden, and its text survives postbacks in view state for the rename and
            // delete handlers.
            this.id1.Visible = false;
            // Clearing Laws makes the sub-type update and delete handlers refuse to act until a
            // sub-type of the new type is picked.
            this.Laws.Text = "";
        }

        /// <summary>
        /// Picks a sub-type: the name from the Small link button goes into Laws, the row's id goes
        /// into pit, and the edit buttons are shown.
        /// </summary>
        private void DataList2_ItemCommand(object source, DataListCommandEventArgs e)
        {
            LinkButton button = (LinkButton) e.Item.FindControl("Small");
            this.Laws.Text = button.Text;
            Label label = (Label) e.Item.FindControl("id");
            this.pit.Text = label.Text;
            this.Laws.Visible = true;
            this.BuLaws.Visible = true;
            this.buDelete.Visible = true;
            this.Btncancel.Visible = true;
        }

        /// <summary>
        /// Fills DataList1 and the DropSmall drop-down (text type, value id) from two separate
        /// selectBravenor_err_type calls, so both show the same types after every change.
        /// </summary>
        public void DG()
        {
            bravenor_err_type type = new bravenor_err_type();
            this.DataList1.DataSource = type.selectBravenor_err_type();
            this.DataList1.DataBind();
            this.DropSmall.DataSource = type.selectBravenor_err_type();
            this.DropSmall.DataTextField = "type";
            this.DropSmall.DataValueField = "id";
            this.DropSmall.DataBind();
        }

        private void InitializeComponent()
        {
            this.LinkAdd.Click += new EventHandler(this.LinkAdd_Click);
            this.ButtaddBing.Click += new EventHandler(this.ButtaddBing_Click);
            this.Btncancel3.Click += new EventHandler(this.Btncancel3_Click);
            this.DataList1.ItemCommand += new DataListCommandEventHandler(this.DataList1_ItemCommand);
            this.ButtBigClass.Click += new EventHandler(this.ButtBigClass_Click);
            this.ButtncancelBigClass.Click += new EventHandler(this.ButtncancelBigClass_Click);
            this.ButtdeleteBig.Click += new EventHandler(this.ButtdeleteBig_Click);
            this.DataList2.ItemCommand += new DataListCommandEventHandler(this.DataList2_ItemCommand);
            this.BuLaws.Click += new EventHandler(this.BuLaws_Click);
            this.buDelete.Click += new EventHandler(this.buDelete_Click);
            this.Btncancel.Click += new EventHandler(this.cancel_Click);
            this.Add.Click += new EventHandler(this.Add_Click);
            this.buttadd.Click += new EventHandler(this.buttadd_Click);
            this.Butncancel2.Click += new EventHandler(this.cancel1_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void LinkAdd_Click(object sender, EventArgs e)
        {
            this.Panel4.Visible = true;
        }

        private void Page_Load(object sender, EventArgs e)
        {
            bool sessionMissing = false;
            try
            {
                if ((((Session["schoolname"] != null) && (Session["Subjects"] != null)) && ((Session["truename"] != null) && (Session["AdminID"] != null))) && (((Session["power"] != null) && (Session["id"] != null)) && ((Session["adminClass"] != null) && (Session["Donly"] != null))))
                {
                    // Binds only on the first request; postbacks keep both lists and the panels'
                    // label values from view state.
                    if (!base.IsPostBack)
                    {
                        this.DG();
                    }
                    // Both delete buttons ask for confirmation in the browser, and cancelling the
                    // dialog stops the postback.
                    this.buDelete.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                    this.ButtdeleteBig.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                }
                else
                {
                    // The flag defers Response.End until after the try, so its thread abort is not
                    // caught and redirected to the error page.
                    sessionMissing = true;
                    base.Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                    base.Response.Write("<script language='jscript'>");
                    base.Response.Write("top.window.location='Man_Log.aspx';");
                    base.Response.Write("</script>");
                }
            }
            catch
            {
                base.Response.Redirect("Myerr.aspx");
            }
            if (sessionMissing)
            {
                base.Response.End();
            }
        }

        private void Add_Click(object sender, EventArgs e)
        {
            this.Panel2.Visible = true;
        }

        /// <summary>
        /// Adds a sub-type under the type chosen in DropSmall. The checks run in this order:
        /// non-empty text, a selected type, and no sub-type with the same type1 name. The name
        /// lookup has no pid filter, so a name used under any type blocks the add.
        /// </summary>
        private void buttadd_Click(object sender, EventArgs e)
        {
            if (this.TextCategory.Text != "")
            {
                DataSet dataSet = new DataSet();
                SqlConnection conCity = DB.creatCon();
                SqlDataAdapter adapter = new SqlDataAdapter("select * from bravenor_err_type1 where type1=@type1", conCity);
                adapter.SelectCommand.Parameters.AddWithValue("@type1", this.TextCategory.Text);
                adapter.Fill(dataSet);
                // An empty drop-down, meaning no types exist yet, leads to the prompt to add a
                // type first.
                if (this.DropSmall.SelectedItem != null && this.DropSmall.SelectedItem.Text != "")
                {
                    if (dataSet.Tables[0].Rows.Count == 0)
                    {
                        bravenor_err_type1 type1 = new bravenor_err_type1();
                        // SelectedValue is the type's id, because DG binds the drop-down with id
                        // as its value field.
                        type1.addBravenor_err_type1(int.Parse(this.DropSmall.SelectedValue.ToString()), this.TextCategory.Text);
                        this.Panel2.Visible = false;
                        this.TextCategory.Text = "";
                        dataSet.Clear();
                        this.err.Text = "";
                    }
                    else
                    {
                        this.err.Text = "这个小类的名称已经被人使用过了";
                        this.err.Visible = true;
                    }
                }
                else
                {
                    this.err.Text = "请添加大类";
                    this.err.Visible = true;
                }
            }
            else
            {
                this.err.Text = "请输入完整";
                this.err.Visible = true;
            }
        }
    }
}
