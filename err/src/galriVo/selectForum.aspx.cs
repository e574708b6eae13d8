/*
 * Shows two session values, "ForumText" in ms and "Answer" in jg, to a user whose Session["name"]
 * is set. If the name is missing, it shows an alert and ends the response. ImageButton1 returns to
 * ManagementForum.aspx and LinkButton3 goes to the site index.
 */
namespace err.galriVo
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class selectForum : Page
    {
        protected ImageButton ImageButton1;
        protected Label jg;
        protected Label ms;
        protected LinkButton LinkButton3;

        private void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            base.Response.Redirect("ManagementForum.aspx");
        }

        private void InitializeComponent()
        {
            this.LinkButton3.Click += new EventHandler(this.LinkButton3_Click);
            this.ImageButton1.Click += new ImageClickEventHandler(this.ImageButton1_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void LinkButton3_Click(object sender, EventArgs e)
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
            if ((base.Session["name"] != null) && (base.Session["name"].ToString() != ""))
            {
                if (!base.IsPostBack)
                {
                    // Both keys must already be in session; a missing key gives null, and ToString
                    // on null throws NullReferenceException.
                    this.ms.Text = base.Session["ForumText"].ToString();
                    this.jg.Text = base.Session["Answer"].ToString();
                }
            }
            else
            {
                base.Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                // Ending the response keeps the button handlers from running for a user without a
                // session name.
                base.Response.End();
            }
        }
    }
}
