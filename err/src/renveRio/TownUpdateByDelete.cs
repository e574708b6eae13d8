/*
 * Renames or deletes one city chosen on TownManagement. The city's name, its id and its province
 * id arrive through the session keys lId, lId2 and sheng, and are shown in TextTown, LabID and
 * ShenId. A rename calls the stored procedure sp_UpdateCity directly on a connection from
 * DB.creatCon. A bit output parameter from the procedure decides between showing LabErr and a
 * success script. A delete goes through Town.deleteBravenor_addtwo with the id taken from session.
 * Every path ends back at TownManagement.aspx, except a failed rename, which stays on the page.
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
namespace err.renveRio
{
	/// <summary>
	/// TownUpdateByDelete 的摘要说明。
	/// </summary>
	public class TownUpdateByDelete : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextTown;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Button ButDelete;
		protected System.Web.UI.WebControls.Button ButNoOk;
		protected System.Web.UI.WebControls.Label LabID;
		protected System.Web.UI.WebControls.Label ShenId; 
		protected System.Web.UI.WebControls.Label LabErr;
        public Town town = new Town();


		private void Page_Load(object sender, System.EventArgs e)
		{
			// As on the other pages, Response.End is kept outside the try so its
			// ThreadAbortException does not reach the catch.
			bool signedIn = true;
			
			try
			{
                if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null
                    && Session["adminClass"] != null && Session["Donly"] != null)
                {

                    if (!IsPostBack)
                    {
                        // Only lId is checked. A null lId2 or sheng throws, and the catch then
                        // redirects to Myerr.aspx.
                        if (Session["lId"] != null)
                        {
                            TextTown.Text = Session["lId"].ToString();
                            LabID.Text = Session["lId2"].ToString();
                            ShenId.Text = Session["sheng"].ToString();
                        }
                        else
                        {
                            // With endResponse false, the confirm attribute below is still added
                            // before the redirect takes effect.
                            Response.Redirect("TownManagement.aspx", false);
                        }
                    }
                    this.ButDelete.Attributes.Add("onclick", "return confirm('你确定删除吗？')");
                }
                else
                {
                    signedIn = false;

                    Response.Write("<script languge='javascript'>alert('非法操作');</script>");
                    Response.Write("<script language='jscript'>");
                    Response.Write("top.window.location='Man_Log.aspx';");
                    Response.Write("</script>");
                }
			}
			catch
			{
				Response.Redirect("Myerr.aspx");
			}

			if (!signedIn)
			{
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
			 
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.ButDelete.Click+=new System.EventHandler(this.ButDelete_Click_1);
			this.ButNoOk.Click += new System.EventHandler(this.ButNoOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion      

		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			// The flag is also sent as the output parameter's initial value. It is overwritten by
			// whatever the procedure returns.
			bool updated=true;
			// The connection is opened before the try, so the finally block closes it only once it
			// is open. With no catch, an exception still propagates after the close.
			SqlConnection con=DB.creatCon();
			con.Open();
			try
			{
				SqlCommand cmd= new SqlCommand();
				cmd.Connection=con;
				cmd.CommandType=CommandType.StoredProcedure;
				cmd.CommandText="sp_UpdateCity";
				SqlParameter CityID=new SqlParameter("@id",System.Data.SqlDbType.Int);
				// An empty or non-numeric label makes int.Parse throw before the command runs.
				CityID.Value=int.Parse(this.LabID.Text);
				cmd.Parameters.Add(CityID);
				SqlParameter  ProID=new SqlParameter("@Proid",System.Data.SqlDbType.Int);
				ProID.Value=int.Parse(this.ShenId.Text);
				cmd.Parameters.Add(ProID);
				// Values longer than 50 characters are cut to the parameter size when sent.
				SqlParameter NewCityName=new SqlParameter("@NewCityName",System.Data.SqlDbType.VarChar,50);
				NewCityName.Value=this.TextTown.Text;
				cmd.Parameters.Add(NewCityName);

				SqlParameter Result=new SqlParameter("@Result",SqlDbType.Bit);
				Result.Value=updated;
				Result.Direction=ParameterDirection.Output;
				cmd.Parameters.Add(Result);

				cmd.ExecuteNonQuery();
				// If the procedure leaves the output as DBNull, this cast throws
				// InvalidCastException.
				updated=(bool)Result.Value;
			}
			finally
			{
				con.Close();
			}

			// A false result keeps the user on the page with LabErr shown.
			if(!updated)
			{
				this.LabErr.Visible=true;
			}
			else
			{
			 
			 
			
				this.Response.Write("<script languge=javascript'>alert('修改成功'); window.location.href='TownManagement.aspx'</script>");
			}
		}

		/// <summary>
		/// Clears the form, then returns to the list page.
		/// </summary>
		private void ButNoOk_Click(object sender, System.EventArgs e)
		{
			this.TextTown.Text="";
			this.LabErr.Visible=false;
			this.LabID.Text="";
			this.ShenId.Text="";
			this.Response.Redirect("TownManagement.aspx");
		}

		

		/// <summary>
		/// Deletes by the session id, not by LabID. If that session key is gone, it returns to the
		/// list without deleting.
		/// </summary>
		private void ButDelete_Click_1(object sender, System.EventArgs e)
		{
			if(Session["lId2"]!=null)
			{
				this.town.deleteBravenor_addtwo(int.Parse(Session["lId2"].ToString()));
				this.Response.Write("<script languge=javascript'>alert('删除成功'); window.location.href='TownManagement.aspx'</script>");
			}
			else
			{
				Response.Redirect("TownManagement.aspx");
			}
		}

		
	}
}
