/*
 * Imports user records from an uploaded Excel file for a signed-in administrator. ButOk_Click
 * checks that the client file name ends in xls, shows ButAdd and calls EDataBinder. EDataBinder
 * saves the upload under upload, reads Sheet1 through the Jet OLE DB provider and shows it in
 * DataGrid1. ButAdd_Click then inserts each grid row through file, reading values from the grid's
 * cells, which the grid restores from view state on that postback.
 */
namespace err.renveRio
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	/// <summary>
	///		BatchThanks 的摘要说明。
	/// </summary>
	public class BatchThanks : System.Web.UI.Page
	{

		
		public err.cc.bravenor_file file = new err.cc.bravenor_file();

	
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label LabErr;
		protected System.Web.UI.WebControls.Button ButOk;
		protected System.Web.UI.WebControls.Button ButtNoOk;
		protected System.Web.UI.WebControls.Button ButAdd;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the session check runs here; without all eight keys the top window goes to
			// Man_Log.aspx and Response.End stops the page.
			if(Session["schoolname"]!=null && Session["Subjects"]!=null  && Session["truename"]!=null && Session["AdminID"]!=null && Session["power"]!=null && Session["id"]!=null && Session["adminClass"]!=null && Session["Donly"]!=null)
			{
				
			}
			else
			{
				Response.Write("<script languge='javascript'>alert('非法操作');</script>");
				Response.Write("<script language='jscript'>");
				Response.Write("top.window.location='Man_Log.aspx';");
				Response.Write("</script>");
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
			this.ButOk.Click += new System.EventHandler(this.ButOk_Click);
			this.ButAdd.Click += new System.EventHandler(this.ButAdd_Click);
			this.ButtNoOk.Click += new System.EventHandler(this.ButtNoOk_Click);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		public void EDataBinder()
		{			

			try
			{
				if(this.File1.PostedFile!=null)
				{
					//	File1在浏览框里填写的文件名字
					string Fi=this.File1.PostedFile.FileName;
					int NumLo=Fi.LastIndexOf(".");
					string Lo=Fi.Substring(NumLo);
					// The saved name is the day of the year followed by the upload's byte length,
					// plus the original extension: day 45 and 20480 bytes with .xls give
					// 4520480.xls.
					string Z1=System.DateTime.Now.DayOfYear.ToString()  + this.File1.PostedFile.ContentLength.ToString();
					this.File1.PostedFile.SaveAs(Server.MapPath("upload\\"+Z1+Lo));
					
					
					//	服务器上相对路径
					string Y1="upload\\"+Z1+Lo;
					DataSet ds = new DataSet();
					// Jet's Excel 8.0 provider opens the saved workbook as a data source, and
					// [Sheet1$] selects the worksheet named Sheet1 as a table.
					string sConnectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source='"+Server.MapPath(Y1)+"'; Extended Properties=Excel 8.0"; 
					OleDbConnection myConnection = new OleDbConnection(sConnectionString);    
					string sSQL = "select * from [Sheet1$]";
					OleDbCommand myCommand = new OleDbCommand(sSQL, myConnection);        
					OleDbDataAdapter myAdapter = new OleDbDataAdapter(myCommand);           
					myAdapter.Fill(ds); 
					DataGrid1.DataSource=ds;
					DataGrid1.DataBind();
				}
			}
			catch( Exception e1)
			{
				// Any failure in saving or reading writes the same message and leaves the grid
				// unchanged.
				Exception i=e1.GetBaseException();
				Response.Write("请正确的导入正确的Excel文件！");
			}
	
		}
		private void ButOk_Click(object sender, System.EventArgs e)
		{
			string [] Mm;
			string Z1=this.File1.Value;
			// The text after the last dot must equal xls exactly, so XLS or a name without a dot
			// is rejected; an empty value does nothing.
			Mm=Z1.Split(new Char[] {'.'});
			if(File1.Value!="")
			{
				if(Mm[Mm.Length-1].ToString()=="xls")
				{
					this.ButAdd.Visible=true;
					EDataBinder();
				}
				else
				{
					Response.Write("这不是Excel文件，请确认后缀名是xls的文件或者你是否将Excel文件放置在C盘或者D盘的目录下面！请确认！");
				}
			}
		}
		private void ButAdd_Click(object sender, System.EventArgs e)
		{
			
			foreach(DataGridItem _ele in DataGrid1.Items)
			{
				// Cell 8 becomes 0 when it equals the given literal and 1 otherwise, so it can be
				// parsed as the integer argument.
				if(_ele.Cells[8].Text=="男")
					_ele.Cells[8].Text="0";
				else
					_ele.Cells[8].Text="1";
                
				// A row with an empty cell 1 writes a message instead of inserting; other rows
				// pass cells 1 to 4, the parsed cell 8, then cells 5, 6, 10 and 7 in the order the
				// insert takes.
				if(_ele.Cells[1]!=null && _ele.Cells[1].Text!="")
				{
					file.InsertBravenor_file(_ele.Cells[1].Text,_ele.Cells[2].Text,_ele.Cells[3].Text,_ele.Cells[4].Text,int.Parse(_ele.Cells[8].Text),_ele.Cells[5].Text,_ele.Cells[6].Text,_ele.Cells[10].Text,_ele.Cells[7].Text);
				}
				else
				{
					Response.Write("当没有文件导入时，不能批量导入！");
				}
			}
	
		}
		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				e.Item.Attributes.Add("onmouseover","c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");

				e.Item.Attributes.Add("onmouseout","this.style.backgroundColor=c;");
			}
		}

		private void ButtNoOk_Click(object sender, System.EventArgs e)
		{
			// Hides the import button, clears the error label and sends the user to UserAdd.aspx.
			ButAdd.Visible=false;
			LabErr.Text="";
			Response.Redirect("UserAdd.aspx");
		}
	}

}
