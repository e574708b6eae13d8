/*
 * Shows one Bravenor_Diningroom record, chosen by the id query-string value, in a set of labels.
 * The return button goes to Communication.aspx and LinkButton1 goes to the index page. The labels
 * are filled only on the first request and keep their text on postback through view state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.GLOBAL;
using err.galriVo;

namespace err.galriVo
{
    public class company : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblDeatail;
        public static string code = "";
        /// <summary>
        /// A connection from DB.creatCon is created with each page instance and handed to the
        /// adapter; if it is closed, Fill opens it and closes it again.
        /// </summary>
        public SqlConnection conComany = DB.creatCon();
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected Label lblPhone;
        protected Label lblLinkMan;
        protected Label lblQQ;
        protected Label lblEmail;
        protected Label lblJob;
        protected Label lblMobile;
        protected Label lblAddTime;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack) InitData();
        }
        //页面载入执行
        private void InitData()
        {
            // A missing or empty id skips the query. Instead it writes scripts that alert and move
            // the top window to the index page, so a page shown inside a frame replaces the whole
            // window.
            if (Request.QueryString["id"] != null && Request.QueryString["id"].ToString() != "")
            {
                DataSet dCompany = new DataSet();
                // Convert.ToInt64 turns the id into a number before it is put into the query text;
                // an id that isn't numeric throws here.
                SqlDataAdapter adp = new SqlDataAdapter("select * from Bravenor_Diningroom where id='" + Convert.ToInt64(Request.QueryString["id"].ToString()) + "'", conComany);
                adp.Fill(dCompany);
                // Only the first matching row is shown; if no row has this id, Rows[0] throws.
                lblName.Text = dCompany.Tables[0].Rows[0]["Name"].ToString();
                lblDeatail.Text = dCompany.Tables[0].Rows[0]["Deatail"].ToString();
                lblLinkMan.Text = dCompany.Tables[0].Rows[0]["LinkMan"].ToString();
                lblQQ.Text = dCompany.Tables[0].Rows[0]["QQ"].ToString();
                lblEmail.Text = dCompany.Tables[0].Rows[0]["Email"].ToString();
                lblPhone.Text = dCompany.Tables[0].Rows[0]["Phone"].ToString();
                lblJob.Text = dCompany.Tables[0].Rows[0]["Job"].ToString();
                lblAddTime.Text = dCompany.Tables[0].Rows[0]["AddTime"].ToString();
                lblDeatail.Text = dCompany.Tables[0].Rows[0]["Deatail"].ToString();
                lblMobile.Text = dCompany.Tables[0].Rows[0]["Mobile"].ToString();
            }
            else
            {
                Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                Response.Write("<script language='jscript'>");
                Response.Write("top.window.location='../index.aspx';");
                Response.Write("</script>");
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
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        private void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Returns to the Communication.aspx list in the same folder.
            Response.Redirect("Communication.aspx");
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }
    }
}
