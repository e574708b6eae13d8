/*
 * Edit form for a user record. On the first valid load it binds the two area lists from
 * bravenor_addone and bravenor_addtwo, then fills the fields and selections from session keys that
 * describe the user being edited. Changing the first list rebinds the second by id_addone. Saving
 * joins the two dorm parts with '#', encodes sex as 0 or 1, and passes the selected area texts to
 * UpdateBravenor_file. It then redirects to the admin or regular user list according to
 * adminClass. Missing login keys send the top frame to Man_Log.aspx.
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
using err.cc;
using System.Data.SqlClient;
namespace err.renveRio
{
    /// <summary>
    /// UserUpdate 的摘要说明。
    /// </summary>
    public class UserUpdate : System.Web.UI.Page {

        protected System.Web.UI.WebControls.Button ButNoAdd;
        protected System.Web.UI.WebControls.Button Btnadd;
        protected System.Web.UI.WebControls.TextBox TextContact;
        protected System.Web.UI.WebControls.TextBox TexTmaster;
        protected System.Web.UI.WebControls.DropDownList DropAdd2;
        protected System.Web.UI.WebControls.DropDownList DropAdd1;
        protected System.Web.UI.WebControls.TextBox TextSchoolname;
        protected System.Web.UI.WebControls.TextBox TextDorm2;
        protected System.Web.UI.WebControls.TextBox TextDorm1;
        protected System.Web.UI.WebControls.RadioButton RadioWman;
        protected System.Web.UI.WebControls.RadioButton RadioMan;
        protected System.Web.UI.WebControls.TextBox TextName;
        protected System.Web.UI.WebControls.LinkButton LinkBackSystem;
        protected System.Web.UI.WebControls.Button ButBack;
        protected System.Web.UI.WebControls.Label LaErr;
        /// <summary>
        /// Data object whose UpdateBravenor_file stores the edited fields in Btnadd_Click.
        /// </summary>
        public bravenor_file file = new bravenor_file();
        private void Page_Load(object sender, System.EventArgs e) {
            if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null && Session["adminClass"] != null && Session["Donly"] != null) {
                // DG must run before session(), because session() selects items in DropAdd1 and
                // DropAdd2 by text and needs them bound. Postbacks skip both calls, so the user's
                // edits aren't overwritten.
                if (!IsPostBack) {
                    DG();
                    session();
                }
            } else {
                Response.Write("<script languge='javascript'>alert('您的操作已经过了时效，请重新登入！');</script>");
                Response.Write("<script language='jscript'>");
                Response.Write("top.window.location='Man_Log.aspx';");
                Response.Write("</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Reads six keys that Page_Load does not check: sex, dorm, contact, bravenor_add1,
        /// bravenor_add2 and master. If any of them is missing, ToString throws. Any sex value
        /// other than "男" checks RadioWman.
        /// </summary>
        public void session() {
            TextName.Text = Session["truename"].ToString();
            if (Session["sex"].ToString() == "男") { RadioMan.Checked = true; RadioWman.Checked = false; } else { RadioMan.Checked = false; RadioWman.Checked = true; }
            string str = Session["dorm"].ToString();
            // dorm must contain a '#', or strs[1] throws. Example: "B3#215" puts "B3" in TextDorm1
            // and "215" in TextDorm2, the reverse of the join in Btnadd_Click.
            string[] strs = str.Split('#');
            TextDorm1.Text = strs[0].ToString();
            TextDorm2.Text = strs[1].ToString();
            TextSchoolname.Text = Session["schoolname"].ToString();
            // "&nbsp;" in the session stands for no contact, so it is shown as an empty box.
            if (Session["contact"].ToString() == "&nbsp;")
                TextContact.Text = "";
            else
                TextContact.Text = Session["contact"].ToString();
            // The current selection is cleared first because a DropDownList with two selected
            // items throws when rendered. If the session text matches no item, FindByText returns
            // null and the next line throws.
            DropAdd1.Items.FindByText(DropAdd1.SelectedItem.Text).Selected = false;
            DropAdd1.Items.FindByText(Session["bravenor_add1"].ToString()).Selected = true;
            DGDropAdd2();
            TexTmaster.Text = Session["master"].ToString();
        }

        /// <summary>
        /// Rebinds DropAdd2 for the area now selected in DropAdd1 and selects bravenor_add2 in it.
        /// Any failure, such as a missing key, an unmatched text or a database error, is caught and
        /// ignored, leaving DropAdd2 in whatever state it had reached.
        /// </summary>
        public void DGDropAdd2() {
            try {
                DropAdd1.Items.FindByText(Session["bravenor_add1"].ToString()).Selected = true;
                SqlConnection sqlcon = DB.creatCon();
                DataSet ds = new DataSet();
                // The id goes through int.Parse, so a non-numeric value throws a FormatException
                // that the empty catch swallows.
                SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_addtwo WHERE id_addone='" + int.Parse(DropAdd1.SelectedValue.ToString()) + "'", sqlcon);
                sda.Fill(ds);
                DropAdd2.DataSource = ds;
                DropAdd2.DataTextField = "addtwo";
                DropAdd2.DataValueField = "id_addtwo";
                DropAdd2.DataBind();
                // Same clear-then-select step as for DropAdd1, so only the saved sub-area ends up
                // selected.
                DropAdd2.Items.FindByText(DropAdd2.SelectedItem.Text).Selected = false;
                DropAdd2.Items.FindByText(Session["bravenor_add2"].ToString()).Selected = true;
            } catch { }
        }

        /// <summary>
        /// Binds the first-level areas (text addone, value id), then the second list for whatever
        /// DropAdd1 selects after binding. If bravenor_addone is empty, int.Parse throws and DropAdd2
        /// stays unbound.
        /// </summary>
        public void DG() {
            try {
                SqlConnection sqlcon = DB.creatCon();
                DataSet ds = new DataSet();
                SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_addone", sqlcon);
                sda.Fill(ds);
                DropAdd1.DataSource = ds;
                DropAdd1.DataTextField = "addone";
                DropAdd1.DataValueField = "id";
                DropAdd1.DataBind();
                DataSet ds1 = new DataSet();
                // Right after DataBind, with no selection made, SelectedValue is the first row's
                // id. The second list therefore starts with the sub-areas of the first area in the
                // table.
                SqlDataAdapter sda1 = new SqlDataAdapter("select * from bravenor_addtwo WHERE id_addone='" + int.Parse(DropAdd1.SelectedValue.ToString()) + "'", sqlcon);
                sda1.Fill(ds1);
                DropAdd2.DataSource = ds1;
                DropAdd2.DataTextField = "addtwo";
                DropAdd2.DataValueField = "id_addtwo";
                DropAdd2.DataBind();
            } catch (Exception ex) {
                ex.GetBaseException();
            }
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.DropAdd1.SelectedIndexChanged += new System.EventHandler(this.DropAdd1_SelectedIndexChanged);
            this.Btnadd.Click += new System.EventHandler(this.Btnadd_Click);
            this.ButNoAdd.Click += new System.EventHandler(this.ButNoAdd_Click);
            this.ButBack.Click += new System.EventHandler(this.ButBack_Click);
            this.LinkBackSystem.Click += new System.EventHandler(this.LinkBackSystem_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Passes the selected id as a query parameter. After rebinding, DropAdd2 shows the first
        /// sub-area for the new choice, not the saved one.
        /// </summary>
        private void DropAdd1_SelectedIndexChanged(object sender, System.EventArgs e) {
            SqlConnection sqlcon = DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_addtwo WHERE id_addone=@id_addone", sqlcon);
            sda.SelectCommand.Parameters.AddWithValue("@id_addone", DropAdd1.SelectedValue.ToString());
            sda.Fill(ds);
            DropAdd2.DataSource = ds;
            DropAdd2.DataTextField = "addtwo";
            DropAdd2.DataValueField = "id_addtwo";
            DropAdd2.DataBind();
        }

        private void Btnadd_Click(object sender, System.EventArgs e) {
            // If the name or either dorm part is empty, nothing is saved and no message is shown.
            if (TextName.Text != "" && TextDorm1.Text != "" && TextDorm2.Text != "") {
                int vsex = 0;
                // Sex is stored as 0 when RadioMan is checked and 1 otherwise, so having neither
                // radio checked also gives 1.
                if (RadioMan.Checked == true) { vsex = 0; } else { vsex = 1; RadioWman.Checked = false; }
                string Dorm = TextDorm1.Text + "#" + TextDorm2.Text;
                // Session["UserId"] is not among the checked keys and must hold an integer string,
                // or int.Parse throws. Areas are saved by their display text rather than their
                // ids, which is why session() can select them back with FindByText.
                file.UpdateBravenor_file(int.Parse(Session["UserId"].ToString()), TextName.Text, Dorm, vsex, DropAdd1.SelectedItem.Text, DropAdd2.SelectedItem.Text, TexTmaster.Text, TextContact.Text);
                LaErr.Text = "";
                // Sends "管理员" users to Manager_UserManagement.aspx and every other class to
                // UserManagement.aspx.
                if (Session["adminClass"].ToString() == "管理员")
                    Response.Write("<script languge=javascript'>alert('修改成功');window.location.href='Manager_UserManagement.aspx'</script>");
                else
                    Response.Write("<script languge=javascript'>alert('修改成功');window.location.href='UserManagement.aspx'</script>");
            }
        }

        /// <summary>
        /// Clears only the text boxes; the sex radios and both area lists keep their selections.
        /// </summary>
        private void ButNoAdd_Click(object sender, System.EventArgs e) {
            TextName.Text = "";
            TextDorm1.Text = "";
            TextDorm2.Text = "";
            TexTmaster.Text = "";
            TextContact.Text = "";
        }

        private void LinkBackSystem_Click(object sender, System.EventArgs e) {
            Response.Redirect("BackSystem.aspx");
        }

        /// <summary>
        /// Returns to the same list page that Btnadd_Click opens after saving, chosen by
        /// adminClass.
        /// </summary>
        private void ButBack_Click(object sender, System.EventArgs e) {
            TextName.Text = "";
            TextDorm1.Text = "";
            TextDorm2.Text = "";
            TexTmaster.Text = "";
            TextContact.Text = "";
            if (Session["adminClass"].ToString() == "管理员")
                Response.Redirect("Manager_UserManagement.aspx");
            else
                Response.Redirect("UserManagement.aspx");
        }
    }
}
