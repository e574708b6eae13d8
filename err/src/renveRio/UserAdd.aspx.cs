/*
 * Runs a form for adding one resident record, with cascading province, city and community
 * drop-down lists loaded from the database. Page_Load requires eight session keys; on the first
 * request it calls DG to fill the three lists, and the two SelectedIndexChanged handlers refill
 * the lower lists on postback. Btnadd_Click validates the lists and the room fields, rejects an
 * identifier already present in bravenor_file, and otherwise hands the values to the bravenor_file
 * helper for insertion. Results are shown in LaErr or through script alerts written into the
 * response.
 */
using System; 
using System.Data ;
using System.Data.Common ;
using System.Data.SqlClient ;
using System.Web; 
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using err.cc;
using err.GLOBAL;


namespace err.renveRio
{
	public class UserAdd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextName;
		protected System.Web.UI.WebControls.RadioButton RadioMan;
		protected System.Web.UI.WebControls.RadioButton RadioWman;
		protected System.Web.UI.WebControls.TextBox TextDorm1;
		protected System.Web.UI.WebControls.TextBox TextDorm2;
		protected System.Web.UI.WebControls.DropDownList DropAdd1;
		protected System.Web.UI.WebControls.DropDownList DropAdd2;
		protected System.Web.UI.WebControls.TextBox TexTmaster;
		protected System.Web.UI.WebControls.TextBox TextContact;
		protected System.Web.UI.WebControls.Button Btnadd;
		protected System.Web.UI.WebControls.Button ButNoAdd;
		protected System.Web.UI.WebControls.LinkButton LinkBatchAdd;
		protected System.Web.UI.WebControls.DropDownList DropSchoolname;
		protected System.Web.UI.WebControls.TextBox TextSchoolname;
		protected System.Web.UI.WebControls.Label LaErr;
		/// <summary>
		/// The identifier entered here is looked up in bravenor_file.bravenor_schoolid, and a match
		/// blocks the insert; it is also stored with the new record.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TextBox1;
		/// <summary>
		/// Performs the actual insert in Btnadd_Click; the page only prepares and checks the
		/// values.
		/// </summary>
		public bravenor_file file=new bravenor_file();


		private void Page_Load(object sender, System.EventArgs e)
		{
			bool notLoggedIn=false;
			try
			{
				if(Session["schoolname"]!=null && Session["Subjects"] !=null &&Session["truename"]!=null&& Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null  && Session["Donly"]!=null)
				{
					
					if (!IsPostBack)
					{
						DG();
						RadioMan.Checked=true;
					}
					 
				}
				else
				{
					Response.Write("<script languge='javascript'>alert('非法操作');</script>");
					Response.Write("<script language='jscript'>");
					Response.Write("top.window.location='Man_Log.aspx';");
					Response.Write("</script>");
					notLoggedIn=true;
				}
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
			}
			// Response.End is called outside the try because it raises ThreadAbortException, which
			// the bare catch would otherwise turn into a redirect to Myerr.aspx.
			if (notLoggedIn)
			{
				Response.End();
			}
		}
		/// <summary>
		/// Fills the lists top-down: province, then the cities of the selected province, then the
		/// communities of the selected city, so each query depends on the selection made by the
		/// step before.
		/// </summary>
		public  void DG()
		{
			if(Session["schoolname"]==null && Session["Subjects"] ==null &&Session["truename"]==null && Session["AdminID"]==null && Session["power"]==null && Session["id"]==null && Session["adminClass"]==null  && Session["Donly"]==null)
			{
				Response.Write("<script languge='javascript'>alert('非法操作');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
			}
			else
			{
				try
				{
					SqlConnection Conn=DB.creatCon();
					DataSet ds=new DataSet();
					SqlDataAdapter myCo=new SqlDataAdapter("select * from bravenor_addone",Conn);
					myCo.Fill(ds);
					DropAdd1.DataSource=ds;
					DropAdd1.DataTextField="addone";
					DropAdd1.DataValueField="id";
					DropAdd1.DataBind();
					// DataBind selects the first item by default, and a DropDownList throws if two
					// items end up selected, so that selection is cleared before the fixed default
					// is chosen.
					DropAdd1.Items.FindByText(DropAdd1.SelectedItem.Text).Selected=false;
					// If this text is missing from the table, FindByText returns null; the
					// exception is caught below and the city and community lists stay unbound.
					DropAdd1.Items.FindByText("福建").Selected=true;

					DataSet ds2=new DataSet();
					// The province's numeric id from DataValueField selects its cities; int.Parse
					// fails if the value is not an integer.
					SqlDataAdapter myCo2=new SqlDataAdapter("select * from bravenor_addtwo WHERE id_addone='"+int.Parse(DropAdd1.SelectedValue.ToString())+"'",Conn);
					myCo2.Fill(ds2);
					DropAdd2.DataSource=ds2;
					DropAdd2.DataTextField="addtwo";
					DropAdd2.DataValueField="id_addtwo";
					DropAdd2.DataBind();
					DropAdd2.Items.FindByText(DropAdd2.SelectedItem.Text).Selected=false;
					DropAdd2.Items.FindByText("福州市").Selected=true;

					DataSet ds3=new DataSet();
					// Communities are looked up by the city's display text, not its id, so the
					// city names in bravenor_Only2 must match the text in bravenor_addtwo exactly.
					SqlDataAdapter myCo3=new SqlDataAdapter("select School from bravenor_Only2 where City=@City",Conn);
					myCo3.SelectCommand.Parameters.AddWithValue("@City",DropAdd2.SelectedItem.Text);
					myCo3.Fill(ds3);
					DropSchoolname.DataSource=ds3;
					DropSchoolname.DataTextField="School";
					DropSchoolname.DataBind();

				}
				catch(Exception ee)
				{
					ee.GetBaseException();
				}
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
			this.DropAdd1.SelectedIndexChanged += new System.EventHandler(this.DropAdd1_SelectedIndexChanged);
			this.DropAdd2.SelectedIndexChanged += new System.EventHandler(this.DropAdd2_SelectedIndexChanged);
			this.Btnadd.Click += new System.EventHandler(this.Btnadd_Click);
			this.ButNoAdd.Click += new System.EventHandler(this.ButNoAdd_Click);
			this.LinkBatchAdd.Click += new System.EventHandler(this.LinkBatchAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void DropAdd1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SqlConnection Conn=DB.creatCon();
			DataSet ds2=new DataSet();
			// After this DataBind the first city of the new province is selected, so the community
			// list below reflects that city.
			SqlDataAdapter myCo2=new SqlDataAdapter("select * from bravenor_addtwo WHERE id_addone='"+int.Parse(DropAdd1.SelectedValue.ToString())+"'",Conn);
			myCo2.Fill(ds2);
			DropAdd2.DataSource=ds2;
			DropAdd2.DataTextField="addtwo";
			DropAdd2.DataValueField="id_addtwo";
			DropAdd2.DataBind();
			
			DataSet ds3=new DataSet();
			SqlDataAdapter myCo3=new SqlDataAdapter("select School from bravenor_Only2 where City=@City",Conn);
			// An empty city list leaves SelectedItem null; the empty string is then passed as the
			// city, so the community list is bound to whatever rows have an empty City value.
			myCo3.SelectCommand.Parameters.AddWithValue("@City",DropAdd2.SelectedItem==null?"":DropAdd2.SelectedItem.Text);
			myCo3.Fill(ds3);
			DropSchoolname.DataSource=ds3;
			DropSchoolname.DataTextField="School";
			DropSchoolname.DataBind();

		}

		private void Btnadd_Click(object sender, System.EventArgs e)
		{
			
			// Checks run in this order, so only the first empty list is reported per click.
			if (DropSchoolname.Items.Count==0)
			{
				Response.Write("<script languge=javascript'>alert('社区不能为空,请到<社区管理>模块添加社区!');</script>");
			}
			else if (DropAdd1.Items.Count==0)
			{
				Response.Write("<script languge=javascript'>alert('地区大类不能为空,请到<地区管理>模块添加地区!');</script>");
			}
			else if (DropAdd2.Items.Count==0)
			{
				Response.Write("<script languge=javascript'>alert('地区小类不能为空,请到<地区管理>模块添加地区!');</script>");
			}
			else
			{
				// The gender code is 0 when RadioMan is checked and 1 otherwise.
				int t=0;
				if (!RadioMan.Checked)
				{
					t=1;
					RadioWman.Checked=false;
				}
				else
					t=0;

				// The two room parts are joined with '#', e.g. "3" and "201" give "3#201"; each
				// part must be at most 9 characters.
				string dorm=TextDorm1.Text+"#"+TextDorm2.Text;
				if (TextDorm1.Text.Length<10 && TextDorm2.Text.Length<10)
				{
					if (DropSchoolname.SelectedItem!=null)
					{

						SqlConnection Conn=DB.creatCon();
						DataSet ds2=new DataSet();
						SqlDataAdapter myCo2=new SqlDataAdapter("select * from bravenor_file where bravenor_schoolid=@SchoolId",Conn);
						myCo2.SelectCommand.Parameters.AddWithValue("@SchoolId",TextBox1.Text);
						myCo2.Fill(ds2);
						// No existing row with this identifier means it is unused, so the record
						// may be inserted.
						if (ds2.Tables[0].Rows.Count==0)
						{
							file.InsertBravenor_file(TextName.Text,DropSchoolname.SelectedItem.Text,TextBox1.Text,dorm,t,DropAdd1.SelectedItem.Text,DropAdd2.SelectedItem.Text,TexTmaster.Text,TextContact.Text);
							LaErr.Text="添加成功";
							LaErr.Visible=true;
							// After a successful add the list selections and TexTmaster keep their
							// values, so several residents of the same community can be entered in
							// a row.
							TextName.Text="";
							TextDorm1.Text="";
							TextDorm2.Text="";
							TextBox1.Text="";
							TextContact.Text="";
						}
						else
						{
							LaErr.Visible=true;
							LaErr.Text="证件号码以被使用！";
						}
					}
					else
					{
						LaErr.Visible=true;
						LaErr.Text="小区必须选择";
					}
				}
				else
				{	
					LaErr.Text="房号请不要输入太长，正常大小是为10个数字";
					LaErr.Visible=true;
				}

			}
		}

		private void LinkBatchAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("BatchThanks.aspx");

		}

		/// <summary>
		/// Resets the free-text fields only; the identifier box, gender and list selections keep
		/// their values.
		/// </summary>
		private void ButNoAdd_Click(object sender, System.EventArgs e)
		{
			// 清空数据 ，为重新添加做好准备
			TextName.Text="";
			TextDorm1.Text="";
			TextDorm2.Text="";
			TexTmaster.Text="";
			TextContact.Text="";
		}

		private void DropAdd2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 小类别改变简
			SqlConnection Conn=DB.creatCon();
			DataSet ds3=new DataSet();
			SqlDataAdapter myCo3=new SqlDataAdapter("select School from bravenor_Only2 where City=@City",Conn);
			// Communities are matched on the city's display text, so SelectedItem must exist; an
			// empty city list makes this line throw.
			myCo3.SelectCommand.Parameters.AddWithValue("@City",DropAdd2.SelectedItem.Text);
			myCo3.Fill(ds3);
			DropSchoolname.DataSource=ds3;
			DropSchoolname.DataTextField="School";
			DropSchoolname.DataBind();

		}
	}
}
