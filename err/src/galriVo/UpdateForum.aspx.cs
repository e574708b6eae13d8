/*
 * Lets the user named in Session["name"] edit the text of one forum entry, chosen by the "id"
 * query value. Page_Load lets the request go on only when that entry's "TureName" column equals
 * the session name; otherwise it shows an alert and ends the response. On the first load, jtDG
 * fills the profile labels and puts the entry's current Content into Other. ImageButton1 saves the
 * edited text with UpdateFronm and sends the browser to ManagementForum.aspx.
 */
namespace err.galriVo
{
    using err.cc;
    using err.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class UpdateForum : Page
    {
        protected ImageButton ImageButton1;
        protected TextBox Other;
        protected LinkButton LinkButton1;
        protected Label Address;
        protected Label email;
        protected Label shoolp;
        protected Label zname;
        private SqlConnection conCity = DB.creatCon();
        public err.cc.froum froum = new err.cc.froum();
        public err.cc.bravenor_err jayeerr = new err.cc.bravenor_err();
        public err.cc.bravenor_file file = new err.cc.bravenor_file();
        public err.cc.bravenor_Only only = new err.cc.bravenor_Only();
        public bbs_user user = new bbs_user();

        private void ImageButton1_Click_1(object sender, ImageClickEventArgs e)
        {
            // An empty box only shows a "please fill in" alert and stores nothing.
            if (this.Other.Text != "")
            {
                // int.Parse throws FormatException for a non-numeric id. The redirect to
                // ManagementForum.aspx happens in the browser, after the alert is dismissed.
                this.froum.UpdateFronm(int.Parse(base.Request.QueryString["id"].ToString()), this.Other.Text);
                base.Response.Write("<script languge=javascript'>alert('修改成功！');window.location.href='ManagementForum.aspx'</script>");
            }
            else
            {
                base.Response.Write("<script languge=javascript'>alert('请填写完整！')</script>");
            }
        }

        public void jtDG()
        {
            if (((base.Session["name"] != null) && (base.Request.QueryString["id"] != null)) && (base.Session["name"].ToString() != ""))
            {
                DataSet dsUser = this.user.selectBbs_userByname(base.Session["name"].ToString().Trim());
                // Every Rows[0] read here needs the name lookup to return at least one row.
                this.zname.Text = dsUser.Tables[0].Rows[0]["bravenor_truename"].ToString();
                this.shoolp.Text = dsUser.Tables[0].Rows[0]["bravenor_schoolname"].ToString();
                // For example, add1 "Hubei" and add2 "Wuhan" give "Hubei省Wuhan".
                this.Address.Text = dsUser.Tables[0].Rows[0]["bravenor_add1"].ToString() + "省" + dsUser.Tables[0].Rows[0]["bravenor_add2"].ToString();
                this.email.Text = dsUser.Tables[0].Rows[0]["email"].ToString();
                DataSet dsFile = this.file.selectBravenor_fileByBravenor_schoolname(dsUser.Tables[0].Rows[0]["bravenor_schoolid"].ToString());
                // Page_Load only calls this when the request is not a postback, so the user's
                // edited text is not reset before ImageButton1_Click_1 reads it.
                this.Other.Text = this.froum.selectFroumById(int.Parse(base.Request.QueryString["id"].ToString())).Tables[0].Rows[0]["Content"].ToString();
            }
            else
            {
                base.Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
            }
        }

        private void InitializeComponent()
        {
            this.LinkButton1.Click += new EventHandler(this.LinkButton1_Click);
            this.ImageButton1.Click += new ImageClickEventHandler(this.ImageButton1_Click_1);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("../index.aspx");
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // The && checks short-circuit, so the forum lookup runs only when a name and an id are
            // present. The owner check is an exact, case-sensitive compare against the untrimmed
            // session name.
            if (((base.Session["name"] != null) && (base.Request.QueryString["id"] != null)) && (base.Session["name"].ToString() != "") && (this.froum.selectFroumById(int.Parse(base.Request.QueryString["id"].ToString())).Tables[0].Rows[0]["TureName"].ToString() == base.Session["name"].ToString()))
            {
                if (!base.IsPostBack)
                {
                    this.jtDG();
                }
            }
            else
            {
                base.Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                // Ending the response here stops the click handlers, so a postback by anyone other
                // than the owner never reaches UpdateFronm.
                base.Response.End();
            }
        }
    }
}
