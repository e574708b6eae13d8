/*
 * Lets a logged-in user add a new entry to the froum table. On the first request jtDG looks the
 * user up by Session["name"] and fills the name, school, email, Label1 and address labels from
 * that row. It also binds DataList1 to admin.selectBravenor_adminBySchoolnameOrSubjects for the
 * user's school. ImageButton1 then inserts the text typed into Other together with the Label1 and
 * school label values, which keep their text across postbacks through view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;
using err.GLOBAL;
using err.galriVo;
using System.Data.SqlClient;

namespace err.galriVo
{
    public class AddFroum : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label zname;
        protected System.Web.UI.WebControls.Label shoolp;
        protected System.Web.UI.WebControls.Label shsx;
        protected System.Web.UI.WebControls.Label Address;

        protected System.Web.UI.WebControls.TextBox Other;

        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.Label Label1;
        SqlConnection conCity = DB.creatCon();
        public bbs_user user = new bbs_user();
        public bravenor_err jayeerr = new bravenor_err();
        public bravenor_file file = new bravenor_file();
        public bravenor_Only only = new bravenor_Only();
        public froum froum = new froum();
        public bravenor_admin admin = new bravenor_admin();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The session name must be present and non-empty; otherwise an alert script sends the
            // browser to the index page and Response.End stops the request.
            if (Session["name"] != null && Session["name"].ToString() != "")
            {
                if (!IsPostBack)
                    jtDG();
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
            }
        }
        public void jtDG()
        {
            if (Session["name"] != null && Session["name"].ToString() != "")
            {
                try
                {
                    // Only the first row of the lookup is read. If there is no row, Rows[0] throws
                    // and the catch below shows the account-removed message.
                    DataSet dsdsd = user.selectBbs_userByname(Session["name"].ToString().Trim());
                    zname.Text = dsdsd.Tables[0].Rows[0]["bravenor_truename"].ToString();
                    shoolp.Text = dsdsd.Tables[0].Rows[0]["bravenor_schoolname"].ToString();
                    shsx.Text = dsdsd.Tables[0].Rows[0]["email"].ToString();
                    Label1.Text = dsdsd.Tables[0].Rows[0]["bravenor_dorm"].ToString();
                    // The address label is bravenor_add1, then 省, then bravenor_add2.
                    Address.Text = dsdsd.Tables[0].Rows[0]["bravenor_add1"].ToString() + "省" + dsdsd.Tables[0].Rows[0]["bravenor_add2"].ToString();
                    DataSet dss = file.selectBravenor_fileByBravenor_schoolname(dsdsd.Tables[0].Rows[0]["bravenor_schoolid"].ToString());

                    // The school label filled just above is the first filter, and the second
                    // argument is empty.
                    DataList1.DataSource = admin.selectBravenor_adminBySchoolnameOrSubjects(shoolp.Text, "");
                    DataList1.DataBind();


                }
                catch (Exception exce)
                {
                    exce.GetBaseException();
                    Response.Write("<script languge=javascript'>alert('对不起，您的帐号已被删除，请从新注册！谢谢');window.location.href='../index.aspx'</script>");
                }
            }
            else
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // An empty Other box only shows an alert asking for all fields, and nothing is
            // inserted.
            if (Other.Text != "")
            {
                // Label1 and shoolp were set only on the first request, but their text comes back
                // on postback from view state. They therefore still carry the bravenor_dorm and
                // bravenor_schoolname values here.
                froum.InsertFroum(Session["name"].ToString(), Other.Text, Label1.Text, shoolp.Text, "");
                // After inserting, the script alerts and moves the browser to
                // ManagementForum.aspx.
                Response.Write("<script languge=javascript'>alert('添加成功');window.location.href='ManagementForum.aspx'</script>");
            }
            else
                Response.Write("<script languge=javascript'>alert('请填写完整')</script>");
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../../index.aspx");
        }
    }
}
