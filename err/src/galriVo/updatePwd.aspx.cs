/*
 * Handles two account actions on one page, both through the shared bbsuser instance. The first
 * changes the password of the user named in Session["name"] after checking the old password. The
 * second changes the dorm of any user who gives a matching name and password. Every password is
 * passed through GLOBAL.DB.EncryptPassword with the "MD5" option before it is compared or stored,
 * so both flows work only on that encoded form. OnInit calls InitializeComponent first, which
 * attaches all the click and Load handlers before the page reaches those stages.
 */
namespace err.galriVo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	#region 功能：用于maintain/updatePwd.aspx修改密码
        public class UpdatePwd : System.Web.UI.Page
        {
          //创建bbs_user对象
          public err.cc.bbs_user bbsuser = new err.cc.bbs_user();

          #region Web.UI.WebControls
      
          protected System.Web.UI.WebControls.Label Pwd;
          protected System.Web.UI.WebControls.TextBox TextPwd;
          protected System.Web.UI.WebControls.Label Label1;
          protected System.Web.UI.WebControls.TextBox TextNewsPwd;
          protected System.Web.UI.WebControls.Label Label2;
          protected System.Web.UI.WebControls.TextBox TextNewPwd;
          protected System.Web.UI.WebControls.Button ButOK;
          /// <summary>
          /// Validation message label for the password change; it is filled and shown only when a
          /// check in ButOK_Click fails.
          /// </summary>
          protected System.Web.UI.WebControls.Label err;
          protected System.Web.UI.WebControls.LinkButton LinkUpdateGetDorm;
          /// <summary>
          /// Panel1 holds the dorm form; after a successful dorm update, or after a reset, it is
          /// hidden and Panel2 is shown.
          /// </summary>
          protected System.Web.UI.WebControls.Panel Panel1;
          protected System.Web.UI.WebControls.TextBox TextBox2;
          protected System.Web.UI.WebControls.Label Label3;
          protected System.Web.UI.WebControls.TextBox TextBox3;
          protected System.Web.UI.WebControls.TextBox TextBox4;
          #endregion

          protected System.Web.UI.WebControls.Button Button1OK;
          protected System.Web.UI.WebControls.Button Button2ONOK;
          protected System.Web.UI.WebControls.TextBox TextBoxUser;
          protected System.Web.UI.WebControls.Panel Panel2;
          protected System.Web.UI.WebControls.Panel Panel3;
          protected System.Web.UI.WebControls.LinkButton LinkButton3;
       
		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are attached before base.OnInit runs the Init stage, so Page_Load is
			// already wired when the later Load stage fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
          this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
          this.ButOK.Click += new System.EventHandler(this.ButOK_Click);
          this.Button1OK.Click += new System.EventHandler(this.Button1OK_Click);
          this.Button2ONOK.Click += new System.EventHandler(this.Button2ONOK_Click);
          this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        #region 修改密码
        /// <summary>
        /// Checks run in this order: a session user must exist, the new password must equal its
        /// confirmation, and the old password must match a stored row for that user. Only then is
        /// the new encoded password saved and the browser sent on.
        /// </summary>
        private void ButOK_Click(object sender, System.EventArgs e)
        {
          //给密码加密
          string Pwd=GLOBAL.DB.EncryptPassword(TextPwd.Text.Trim(), "MD5");

          // The last else in this method pairs with this session check, not with the equality
          // check below it, because neither if has braces. Any edit must keep that pairing.
          if(Session["name"]!=null)
            if(TextNewsPwd.Text==TextNewPwd.Text)
            {
              //验证用户 输入原始密码是否正确
              DataSet ds=bbsuser.selectBbs_userBynamePassword(Session["name"].ToString(),Pwd);
               //修改密码
              if(ds.Tables[0].Rows.Count!=0)
              {
                //修改密码
                string PwdTwo=GLOBAL.DB.EncryptPassword(TextNewsPwd.Text.Trim(),"MD5");

                // The new password goes through the same encoding as the old one, so a later check
                // made with selectBbs_userBynamePassword compares like with like.
                bbsuser.UpdateBbs_userByPwd(Session["name"].ToString(),PwdTwo);

                err.Visible=false;
                // A relative URL, so it resolves to news.aspx in this page's own folder.
                Response.Redirect("news.aspx");
              }
              else
              {
                err.Text="请确认你输入的原始密码";
                err.Visible=true;

              }
            }
            else
            {
              err.Text="新密码与确认新密码必须一致";
              err.Visible=true;
            }
          else
          {
            // With no session user, the page emits a script that shows an alert and then moves the
            // browser to the index page.
            Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
          }
        }

        #endregion

        #region 获取修改住宿地址
        /// <summary>
        /// All four boxes must be non-empty; they are not trimmed, so a box holding only spaces
        /// still passes. The user name and the encoded password pick which user gets the new dorm.
        /// </summary>
        private void Button1OK_Click(object sender, System.EventArgs e)
        {
          if(TextBoxUser.Text!="" && TextBox2.Text!="" && TextBox3.Text!="" && TextBox4.Text!="")
          {
            // The dorm is stored as its two parts joined by '#'. For example, "3" and "402" become
            // "3#402".
            string dorm=TextBox3.Text+"#"+TextBox4.Text;
            string pwd= GLOBAL.DB.EncryptPassword(TextBox2.Text.Trim(),"MD5");
            //先判断这个用户是否正确
            if(bbsuser.UpdateBbs_userByBravenor_dorm(TextBoxUser.Text,pwd,dorm))
            {

              bbsuser.UpdateBbs_userByBravenor_dorm(TextBoxUser.Text,pwd,dorm);

              this.TextBoxUser.Text="";
              this.TextBox2.Text="";
              this.TextBox3.Text="";
              this.TextBox4.Text="";
              // On success, the form is cleared and the panels are swapped, just as
              // Button2ONOK_Click does.
              this.Label3.Text="";

              Panel1.Visible=false;
              Panel2.Visible=true;

              // Response.Write puts this text at the start of the response, ahead of the page
              // markup.
              Response.Write("修改成功！");
             
            }
            else
            {
              Response.Write("你的用户名或者密码错误，，请正确填写");
            }
          }
          else
          {
            Response.Write("请完整的输入你的信息");
          }
        }
		#endregion

        #region 重新重写输入加载按钮
        /// <summary>
        /// Clears the dorm form and swaps the panels without saving anything.
        /// </summary>
        private void Button2ONOK_Click(object sender, System.EventArgs e)
        {
          this.TextBoxUser.Text="";
          this.TextBox2.Text="";
          this.TextBox3.Text="";
          this.TextBox4.Text="";
          this.Label3.Text="";

          Panel1.Visible=false;
          Panel2.Visible=true;

        }
		#endregion

        #region 取消加载
        private void ButNoOk_Click(object sender, System.EventArgs e)
        {
          Response.Write("<script language='jscript'>");
          Response.Write("window.close();");
          Response.Write("</script>");

        }

		#endregion
        #region 取消加载
        /// <summary>
        /// Returns to the index page one folder up.
        /// </summary>
        private void LinkButton3_Click(object sender, System.EventArgs e)
        {
          Response.Redirect("../index.aspx");
        }
        #endregion
    }
	#endregion
}
