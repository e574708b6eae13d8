/*
 * Form for filing a new repair request by the logged-in user. The first request fills the user's
 * details and the category list, and each DataList row binds its own subtype check boxes.
 * ImageButton1 gathers the checked subtypes, looks up a bravenor_Only2 row for the user's school
 * and passes everything to addBravenor_err before sending the browser to mynote.aspx. The '、' and
 * '/' formats built here are the ones myrepair_modi.aspx splits back apart.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.cc;
using err.GLOBAL;

namespace err.galriVo
{
	/// <summary>
	/// myrepair 的摘要说明。
	/// </summary>
	public class myrepair : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label zname;
		protected System.Web.UI.WebControls.Label shoolp;
        protected System.Web.UI.WebControls.Label Address;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label email;
		protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.DropDownList ddlmonth;
        protected System.Web.UI.WebControls.DropDownList ddlday;
        protected System.Web.UI.WebControls.DropDownList ddlshi;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
		/// <summary>
		/// Shared by every adapter on the page; Fill opens and closes it as needed.
		/// </summary>
		SqlConnection conCity=DB.creatCon();
		public bbs_user user =new bbs_user();
		public bravenor_err jayeerr =new bravenor_err();
        public bravenor_file file = new bravenor_file();
        public bravenor_Only only = new bravenor_Only();
        public String NewsText = "";
        protected RequiredFieldValidator rfvTitle;

		// 在此放置用户代码以初始化页面
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["name"] == null)
			{
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
				return ;
			}
			// Labels and the category list keep their values in view state, so they are loaded
			// only once; the submit handler reads shoolp, zname and Label2 from that restored
			// state.
			if(Page.IsPostBack==false)
			{
				jtDG();
				ListDG();
			}		
        }

        private void ListDG()
        {
            DataSet dsCity = new DataSet();
            // Binding DataList1 raises ItemDataBound once per category row, and that handler fills
            // the row's check boxes.
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err_type", conCity);
            daCity.Fill(dsCity);
            DataList1.DataSource = dsCity;
            DataList1.DataBind();
        }


		//读取信息
		private void jtDG()
		{	
            if (Session["name"] != null)
            {
                // Reads only the first returned row; a name with no row makes Rows[0] throw.
                DataSet ds = user.selectBbs_userByname(Session["name"].ToString().Trim());
                zname.Text = ds.Tables[0].Rows[0]["bravenor_truename"].ToString();
                shoolp.Text = ds.Tables[0].Rows[0]["bravenor_schoolname"].ToString();
                // Address joins the two address fields with "省" between them.
                Address.Text = ds.Tables[0].Rows[0]["bravenor_add1"].ToString() + "省" + ds.Tables[0].Rows[0]["bravenor_add2"].ToString();
                email.Text = ds.Tables[0].Rows[0]["email"].ToString();
                Label2.Text = ds.Tables[0].Rows[0]["bravenor_dorm"].ToString();
                DataSet ds1 = file.selectBravenor_fileByBravenor_schoolname(ds.Tables[0].Rows[0]["bravenor_schoolid"].ToString());
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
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
            this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click_1);
            this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound_2);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click_1);
            this.Load += new System.EventHandler(this.Page_Load);
            
		}
		#endregion


        #region  ADD语句
        private void ADD()
        {

        }
        #endregion

        private void DataList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        #region linki
        private void LinkButton3_Click(object sender, System.EventArgs e)
        {

        }
        private void DataList1_ItemDataBound_2(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            DataSet dsCity = new DataSet();
            Label la = (Label)e.Item.FindControl("LaId");
            CheckBoxList cbl = (CheckBoxList)e.Item.FindControl("CheckBoxList1");
            // The LaId label text must parse as an integer; it selects the subtypes whose pid
            // equals it, shown by type1 with id as the value.
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err_type1 where pid='" + int.Parse(la.Text) + "'", conCity);
            daCity.Fill(dsCity);
            cbl.DataSource = dsCity;
            cbl.DataTextField = "type1";
            cbl.DataValueField = "id";
            cbl.DataBind();
        }

        private void ImageButton1_Click_1(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Session["name"] != null)
            {

                //填报
                string errText = "";
                foreach (DataListItem dt in DataList1.Items)
                {
                    CheckBoxList cb = (CheckBoxList)dt.FindControl("CheckBoxList1");
                    for (int i = 0; i < cb.Items.Count; i++)
                    {
                        if (cb.Items[i].Selected == true)
                        {
                            // Each checked text is put in front, so the result comes out reversed
                            // with a trailing separator: checking A then B yields "B、A、", and
                            // checking nothing yields "".
                            errText = cb.Items[i].Text + "、" + errText;
                        }
                    }
                }
                DataSet dsCity = new DataSet();
                // The first bravenor_Only2 row whose School equals the shown school supplies the
                // id passed on; with no match Rows[0] throws.
                SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_Only2 where School=@School", conCity);
                daCity.SelectCommand.Parameters.AddWithValue("@School", shoolp.Text);
                daCity.Fill(dsCity);

                // The three drop-down texts joined with '/', the form that myrepair_modi splits to
                // reselect them.
                string times1 = ddlmonth.SelectedItem.Text + "/" + ddlday.SelectedItem.Text + "/" + ddlshi.SelectedItem.Text;
                // content1 is read from the raw form post, not from a server control; if that
                // field is absent, ToString on null throws.
                jayeerr.addBravenor_err(Session["name"].ToString(), zname.Text, Label2.Text, errText, Request.Form["content1"].ToString(), times1, int.Parse(dsCity.Tables[0].Rows[0]["id"].ToString()), TextBox1.Text.Trim());

                // The alert script is written ahead of the page output; after it the browser moves
                // to the user's list.
                Response.Write("<script languge=javascript'>alert('报修添加成功！'); window.location.href='mynote.aspx'</script>");
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('请重新登入');window.location.href='../index.aspx'</script>");
            }
        }

        private void LinkButton3_Click_1(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }

        #endregion
	}
}
