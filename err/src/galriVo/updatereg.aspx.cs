/*
 * Lets the user named in Session["name"] edit their profile. On the first request, it fills three
 * linked dropdowns: provinces from bravenor_addone, cities of the chosen province from
 * bravenor_addtwo, and schools from only using the province and city texts. Changing a dropdown
 * rebuilds every list below it. ButAcquisition_Click fills the name and the two dorm boxes from a
 * file record found by number and school. ButUpdate_Click writes the fields back through user. The
 * dorm crosses this boundary as two parts joined by '#', and it is split back on load.
 */
namespace err.galriVo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.OleDb;
    using System.Data.SqlClient;

	/// <summary>
	/// 功能：用于用户修改个人信息
	/// </summary>
    public class UpdateReg : System.Web.UI.Page
    {
      protected System.Web.UI.WebControls.TextBox TextUid;
      protected System.Web.UI.WebControls.Button ButUpdate;
      protected System.Web.UI.WebControls.DropDownList DropCity;
      protected System.Web.UI.WebControls.DropDownList DropProvince;
      protected System.Web.UI.WebControls.DropDownList DropSchool;
      protected System.Web.UI.WebControls.Button Button2;
      protected System.Web.UI.WebControls.TextBox TextBox2;
      protected System.Web.UI.WebControls.TextBox TextBox3;
      protected System.Web.UI.WebControls.TextBox TextName;
      protected System.Web.UI.WebControls.Button ButAcquisition;
      protected System.Web.UI.WebControls.TextBox TextNumder;
      protected System.Web.UI.WebControls.LinkButton LinkButton3;

      //创建Only对象
      public err.cc.bravenor_Only2 only = new err.cc.bravenor_Only2();
      //创建file对象
      err.cc.bravenor_file bravenor = new err.cc.bravenor_file();
      //创建修改用户名对象
      public err.cc.bbs_user user = new err.cc.bbs_user();
      
		#region 页面加载
		/// <summary>
		/// Binding runs only on the first request, so the choices a user makes survive postbacks
		/// through view state instead of being reset.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
         
            // A missing name and an empty name both count as not logged in.
            if(Session["name"]!=null && Session["name"].ToString() != "")
            {
              if(!IsPostBack)
              {
                //创建一个数据库连接
                SqlConnection con = GLOBAL.DB.creatCon();
                string sqlSchool="select * from bravenor_addone";
                DataSet ds=new DataSet();
                SqlDataAdapter dap= new SqlDataAdapter(sqlSchool, con);
                // Fill opens the connection if it is closed and closes it again afterwards, so no
                // explicit Open or Close is needed here.
                dap.Fill(ds);

                DropProvince.DataSource=ds;
                DropProvince.DataTextField="addone";
                // The id value is what the city query filters on through id_addone.
                DropProvince.DataValueField="id";
                DropProvince.DataBind();

                //默认值的设定,先全部取消默认值再进行选定
                DropProvince.Items.FindByText(DropProvince.SelectedItem.Text).Selected =false;
                // The line above first clears the default first item, because a DropDownList with
                // two selected items throws when rendered. The named province must exist in the
                // table; otherwise FindByText returns null and this line throws.
                DropProvince.Items.FindByText("福建").Selected=true;

                //查询出现有省份下的城市
                DataSet ds2 = new DataSet();
                // Int32.Parse throws FormatException if the selected id is not numeric. The parsed
                // number is then written back into the query as quoted text.
                string sqlSchoolTwo="select * from bravenor_addtwo WHERE id_addone='"+Int32.Parse(DropProvince.SelectedValue.ToString())+"'";
                SqlDataAdapter dap2 = new SqlDataAdapter(sqlSchoolTwo, con);
                dap2.Fill(ds2);

                DropCity.DataSource=ds2;
                DropCity.DataTextField="addtwo";
                DropCity.DataValueField="id_addtwo";
                DropCity.DataBind();

                DropCity.Items.FindByText(DropCity.SelectedItem.Text).Selected =false;
                // As with the province, a city with exactly this text must exist in the chosen
                // province, or FindByText returns null and this line throws.
                DropCity.Items.FindByText("福州市").Selected=true;
                //赋值学校该下拉
                DropSchool.DataSource=only.selectBravenor_Only2BySchoolOrCity(DropProvince.SelectedItem.Text,DropCity.SelectedItem.Text);
                // No value field is set, so each school item's value is the same as its text.
                DropSchool.DataTextField="School";
                DropSchool.DataBind();

                TextUid.Text=Session["name"].ToString();

              }
            }
            else
            {
              Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
              // Response.End stops the request here, so the later event handlers never run for a
              // visitor who is not logged in.
              Response.End();
            }
		}
        #endregion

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
          this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
          this.DropProvince.SelectedIndexChanged += new System.EventHandler(this.DropProvince_SelectedIndexChanged);
          this.DropCity.SelectedIndexChanged += new System.EventHandler(this.DropCity_SelectedIndexChanged);
          this.ButAcquisition.Click += new System.EventHandler(this.ButAcquisition_Click);
          this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
          this.Button2.Click += new System.EventHandler(this.Button2_Click);
          this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        #region 省份市发生变化事件
        /// <summary>
        /// Rebinds the cities for the new province id. DataBind leaves the first city selected, and
        /// calling the city handler directly then makes the school list match that city.
        /// </summary>
        private void DropProvince_SelectedIndexChanged(object sender, System.EventArgs e)
        {

          //创建一个数据库连接
          SqlConnection con = GLOBAL.DB.creatCon();
          DataSet ds = new DataSet();
          string sqlSchoolTwo="select * from bravenor_addtwo WHERE id_addone='"+Int32.Parse(DropProvince.SelectedValue.ToString())+"'";
          SqlDataAdapter dap = new SqlDataAdapter(sqlSchoolTwo, con);
          dap.Fill(ds);

          DropCity.DataSource=ds;
          DropCity.DataTextField="addtwo";
          DropCity.DataValueField="id_addtwo";
          DropCity.DataBind();
          DropCity_SelectedIndexChanged(sender, e);


        }
        #endregion

        #region 城市市发生变化事件
        /// <summary>
        /// Schools are looked up by the province and city display texts, not by their ids.
        /// </summary>
        private void DropCity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
          // 创建一个数据库连接
          SqlConnection con = GLOBAL.DB.creatCon();

          //赋值学校该下拉
          DropSchool.DataSource=only.selectBravenor_Only2BySchoolOrCity(DropProvince.SelectedItem.Text,DropCity.SelectedItem.Text);
          DropSchool.DataTextField="School";
          DropSchool.DataBind();

        }
        #endregion

        #region 修改个人信息
        /// <summary>
        /// Leaves without any message if the session has expired. UpdateBbs_user's boolean result
        /// decides between silence and the alert about a taken student number.
        /// </summary>
        private void ButUpdate_Click(object sender, System.EventArgs e)
        {
          if(Session["name"]==null || Session["name"].ToString() == "")
          {
            return;
          }
          string uid=Session["name"].ToString();
          // For example, TextBox2 "3" and TextBox3 "402" are saved as "3#402".
          string Bbs_user_Bravenor_dorm=TextBox2.Text+"#"+TextBox3.Text;
          if(user.UpdateBbs_user(uid,TextName.Text,TextNumder.Text,DropSchool.SelectedItem.Text,Bbs_user_Bravenor_dorm,DropProvince.SelectedItem.Text,DropCity.SelectedItem.Text))
          {
            user.UpdateBbs_user(uid,TextName.Text,TextNumder.Text,DropSchool.SelectedItem.Text,Bbs_user_Bravenor_dorm,DropProvince.SelectedItem.Text,DropCity.SelectedItem.Text);

          }
          else
          {
            Response.Write("<script languge='javascript'>alert('学号已被使用！');</script>");
          }
        }
        #endregion

        #region 获取你的修改信息
        /// <summary>
        /// Only the first matching row is used, and it is found by the typed number and the
        /// selected school text.
        /// </summary>
        private void ButAcquisition_Click(object sender, System.EventArgs e)
        {
          DataSet ds=bravenor.selectBravenor_FileByTruename(TextNumder.Text,DropSchool.SelectedItem.Text);

          if(ds.Tables[0].Rows.Count!=0)
          {
            //获取宿舍
            string[] dor=ds.Tables[0].Rows[0]["bravenor_dorm"].ToString().Split('#') ;
            // Split('#') on "3#402" gives "3" and "402". A stored dorm without '#' yields one
            // part, so dor[1] throws IndexOutOfRangeException; any parts after the second are
            // ignored.
            TextBox2.Text=dor[0].ToString();
            TextBox3.Text=dor[1].ToString();
            TextName.Text=ds.Tables[0].Rows[0]["bravenor_truename"].ToString();

          }
          else
          {
            // With no match, the fields are cleared so values from an earlier lookup are not left
            // behind.
            TextBox2.Text="";
            TextBox3.Text="";
            TextName.Text="";
          }
        }
        #endregion

        private void Button2_Click(object sender, System.EventArgs e)
        {
          // Goes to the error page in this same folder.
          Response.Redirect("WebErr.aspx");
        }
        #region 取消加载
        private void LinkButton3_Click(object sender, System.EventArgs e)
        {
          // Returns to the index page one folder up.
          Response.Redirect("../index.aspx");
        }
        #endregion
      }
}
