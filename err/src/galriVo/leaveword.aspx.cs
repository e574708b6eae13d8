/*
 * Takes a comment from a logged-in user, stores it through Bravenor_Comment.sp_AddComment and then
 * returns to myrepair_show.aspx. Page_Load only checks the session. Button1 saves the comment, and
 * Button2 goes back without saving.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;
using err.GLOBAL;
using err.galriVo;
namespace err.galriVo
{
    public class leaveword : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.Button Button2;
        public Bravenor_Comment commmm = new Bravenor_Comment();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a session name an alert script sends the browser to the index page, and
            // Response.End stops the request, so the button handlers never run.
            if (Session["name"] == null)
            {
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
            }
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
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Button1_Click(object sender, System.EventArgs e)
        {
            // The text comes from the posted form field content1 rather than from a server
            // control. Session["id"] must hold an integer string, or Int32.Parse throws.
            commmm.sp_AddComment(Session["name"].ToString(), Int32.Parse(Session["id"].ToString()), Request.Form["content1"].ToString());
            // After saving, the script alerts and moves the browser to myrepair_show.aspx.
            Response.Write("<script languge=javascript'>alert('提交留言成功'); window.location.href='myrepair_show.aspx';</script>");


        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }

        private void Button2_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("myrepair_show.aspx");
        }
    }
}
