/*
 * Edits one stored record, made of a name, a description, a province and a city, through the
 * bravenor_Only2 object. Page_Load first checks that eight session keys are present. If any is
 * missing, it writes a script that sends the top window to Man_Log.aspx and ends the response. If
 * the record keys School, Miao or idUser are missing, it redirects to AddSchool.aspx. On the first
 * load it fills both dropdowns, preselecting C_Province and C_City, and copies the session values
 * into the form. Label2 keeps the stored name and Label1 keeps the record id. The caption of
 * ButUpdateSehool serves as the edit-mode flag, and ButUpdate_Click reads it to decide whether a
 * duplicate-name check runs before saving.
 */
using System;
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
	/// SchoolUpdate 的摘要说明。
	/// </summary>
	public class SchoolUpdate : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextUpdateName;
		protected System.Web.UI.WebControls.TextBox TextUpdateText;
		protected System.Web.UI.WebControls.Button ButUpdate;
		protected System.Web.UI.WebControls.Button ButNoOk;
		protected System.Web.UI.WebControls.Button ButUpdateSehool;
		protected System.Web.UI.WebControls.Label Label1;
	    protected System.Web.UI.WebControls.DropDownList DDLProvince;
	    protected System.Web.UI.WebControls.DropDownList DDLCity;
		protected System.Web.UI.WebControls.Label LaErr;
		protected System.Web.UI.WebControls.Label Label2;


       /// <summary>
       /// From how they are used below: one lists the provinces, two lists the cities of a
       /// province, and only2 looks up and saves the record.
       /// </summary>
       public bravenor_addone one=new bravenor_addone();
       public bravenor_addtwo two= new bravenor_addtwo();
       public bravenor_Only2 only2=new bravenor_Only2();

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// The flag defers Response.End until after the try. Response.End throws
			// ThreadAbortException, and inside the try the bare catch would turn a sign-in failure
			// into a redirect to Myerr.aspx.
			bool signedIn = true;

			try
			{
                if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null
                    && Session["adminClass"] != null && Session["Donly"] != null)
                {
                    // With endResponse false the redirect does not stop Page_Load, so execution
                    // continues to the end of the method.
                    if (Session["School"] != null && Session["Miao"] != null && Session["idUser"] != null)
                    {

                        // This runs only on the first request, so postbacks keep the values the
                        // user typed through view state.
                        if (!IsPostBack)
                        {
                            DropDownListDataSource();

                           
                            
                            // Label2 holds the stored name, which the edit toggle restores. Label1
                            // holds the id that ButUpdate_Click parses with int.Parse.
                            TextUpdateName.Text = Session["School"].ToString();
                            Label2.Text = Session["School"].ToString();
                            TextUpdateText.Text = Session["Miao"].ToString();
                            Label1.Text = Session["idUser"].ToString().Trim();
                        }
                    }
                    else
                    {
                        Response.Redirect("AddSchool.aspx", false);
                    }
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
				// Any exception in the block lands here. That includes a null C_Province or
				// C_City, or a session value that matches no list item, because FindByText then
				// returns null.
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
			this.ButUpdateSehool.Click += new System.EventHandler(this.ButUpdateSehool_Click);
			this.DDLProvince.SelectedIndexChanged += new System.EventHandler(this.DDLProvince_SelectedIndexChanged);
			this.ButUpdate.Click += new System.EventHandler(this.ButUpdate_Click);
			this.ButNoOk.Click += new System.EventHandler(this.ButNoOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Switches the name box between locked and editable. Both branches reset the text to the
		/// stored name in Label2, which discards anything typed. The caption set here must match
		/// the literal compared in ButUpdate_Click.
		/// </summary>
		private void ButUpdateSehool_Click(object sender, System.EventArgs e)
		{
			if(this.TextUpdateName.Enabled==true)
			{
				this.TextUpdateName.Enabled=false;
				this.ButUpdateSehool.Text="修改社区名称";
				this.TextUpdateName.Text=this.Label2.Text;
			}
			else
			{
				this.TextUpdateName.Enabled=true;
				this.TextUpdateName.Text=this.Label2.Text;
				

				this.ButUpdateSehool.Text="不修改社区名称";
			}

		}

		private void ButUpdate_Click(object sender, System.EventArgs e)
		{
			// In edit mode, the rows found for the typed name are filtered to other ids. For
			// example, id 7 gives the filter "id<>7", and any remaining row means another record
			// already uses that name.
			if(this.ButUpdateSehool.Text=="不修改社区名称")
			{
				if((this.only2.selectBravenor_Only2BySchool1(this.TextUpdateName.Text).Tables[0].Select("id<>"+int.Parse(Label1.Text)).Length)>0)
				{
					this.LaErr.Text="对不起，这个社区名称已经被人使用过了！";
					this.LaErr.Visible=true;
				}
				else
				{
					this.LaErr.Visible=false;
					
					// Saves the selected province and city text with the name and description
					// under the id in Label1. The script then alerts and moves the browser to
					// AddSchool.aspx.
					this.only2.UpdateBravenor_Only2(int.Parse(Label1.Text),this.DDLProvince.SelectedItem.Text,this.DDLCity.SelectedItem.Text,this.TextUpdateName.Text,this.TextUpdateText.Text);
                    Response.Write("<script languge=javascript'>alert('修改成功'); window.location.href='AddSchool.aspx'</script>");
				}
			}
			else
			{
				this.LaErr.Visible=false;

				// With the name locked, the record is saved without the duplicate-name check.
				this.only2.UpdateBravenor_Only2(int.Parse(Label1.Text),this.DDLProvince.SelectedItem.Text,this.DDLCity.SelectedItem.Text,this.TextUpdateName.Text,this.TextUpdateText.Text);
                Response.Write("<script languge=javascript'>alert('修改成功'); window.location.href='AddSchool.aspx'</script>");
			}
			
			
		}

		private void ButNoOk_Click(object sender, System.EventArgs e)
		{
			this.TextUpdateName.Text="";
			this.TextUpdateText.Text="";
			
			Response.Redirect("AddSchool.aspx");
		}
		
		
		/// <summary>
		/// After DataBind, SelectedItem is the first item. It is deselected before the session
		/// value is selected, because a DropDownList with two selected items fails at render. The
		/// city list is then loaded for the province just selected, so the two lists agree.
		/// </summary>
		public void DropDownListDataSource()
		{
			
			DDLProvince.DataSource=this.one.selectBravenor_addone();
			DDLProvince.DataTextField="addone";
			DDLProvince.DataBind();
			DDLProvince.Items.FindByText(DDLProvince.SelectedItem.Text).Selected=false;
			DDLProvince.Items.FindByText(Session["C_Province"].ToString()).Selected=true;

			DDLCity.DataSource=this.two.selectBravenor_addtwoByProvince(DDLProvince.SelectedItem.Text);
			DDLCity.DataValueField="addtwo";
			DDLCity.DataBind();
			DDLCity.Items.FindByText(DDLCity.SelectedItem.Text).Selected=false;
			DDLCity.Items.FindByText(Session["C_City"].ToString()).Selected=true;
		}

		/// <summary>
		/// Reloads the cities for the newly chosen province. The city selection falls back to the
		/// first item.
		/// </summary>
		private void DDLProvince_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DDLCity.DataSource=this.two.selectBravenor_addtwoByProvince(DDLProvince.SelectedItem.Text);
			DDLCity.DataValueField="addtwo";
			DDLCity.DataBind();
		}
	}
}
