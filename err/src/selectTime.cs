/*
 * Counts, on the first request only, the bbs_reply rows whose addtime falls exactly 100 days
 * before the database server's current date. The number is written straight into the response
 * ahead of the page markup. TimeBinder is called after it but has an empty body.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient ;
using err.GLOBAL ;
namespace err
{
	/// <summary>
	/// selectTime 的摘要说明。
	/// </summary>
	public class selectTime : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabDatTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{			
				DateTimeBinder();
				TimeBinder();
			}
		}
		public void DateTimeBinder()
		{
			DataSet ds = new DataSet();
			SqlConnection Conn=DB.creatCon();            
			// DATEDIFF(day, ...) counts day boundaries crossed, ignoring time of day, so a reply
			// added at any hour on day D matches on day D+100.
			SqlDataAdapter adp= new SqlDataAdapter("SELECT *  FROM bbs_reply where DATEDIFF(day, addtime, getdate())=100" , Conn);
			adp.Fill(ds);

			// The count is written raw before the page renders, so it appears ahead of the page's
			// own markup.
			this.Response.Write(ds.Tables[0].Rows.Count);
		}
		public void TimeBinder()
		{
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
