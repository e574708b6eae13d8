/*
 * Lists the repair records stored under the session's "name" in a paged DataGrid, each with its
 * latest reply, plus a record count, a page label and four navigation buttons. dg queries and
 * binds the grid, pd sets which navigation buttons are enabled and which panel shows, and Ys
 * writes the page label. Every page change reruns them in that order, so pd and Ys read the
 * PageCount of the fresh binding. Rows link to myrepair_modi.aspx by id, and the "err" command
 * hands the id to myrepair_show.aspx through session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using err.GLOBAL;
namespace err.galriVo
{
	/// <summary>
	/// mynote 的摘要说明。
	/// </summary>
	public class mynote : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.LinkButton bong;
		protected System.Web.UI.WebControls.LinkButton xone;
		protected System.Web.UI.WebControls.LinkButton sont;
		protected System.Web.UI.WebControls.LinkButton zont;
		protected System.Web.UI.WebControls.Label gongjr;
		protected System.Web.UI.WebControls.Label yesu;
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		/// <summary>
		/// One connection per page instance, shared by every adapter below; SqlDataAdapter.Fill
		/// opens it when closed and closes it again after each fill.
		/// </summary>
		SqlConnection conCity=DB.creatCon();

		// 在此放置用户代码以初始化页面
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a logged-in "name" the page writes a script that alerts and sends the
			// browser to the login page, and Response.End stops the request so no handler below
			// runs.
			if(Session["name"] == null)
			{
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
				return ;
			}
		

			// The grid is bound only on the first request; on postbacks the navigation handlers
			// rebind it after changing the page index.
			if(Page.IsPostBack==false)
			{
				dg();
				Ys();
			}
            // Runs on every request and, since Load precedes postback events, before any click
            // handler; a handler that changes the page calls pd again afterwards.
            pd();

		}

        public void dg()
        {
            if (Session["name"] != null)
            {
                try
                {
                    DataSet dsCity = new DataSet();
                    // FeedBack holds the newest Bravenor_Comment for the record as "<BR> 最新回复："
                    // plus the user name, "| " and its time, or an empty string when there is
                    // none; records come newest first.
                    string sql = "select id,name,Title,ISNULL((select top 1 ('<BR> 最新回复："
                        + "'+Username+'| '+cast(AddTime as char)) from Bravenor_Comment where Err_ID=bravenor_err.id order by AddTime desc),'') as FeedBack,"
                        + "key2,key3,addtime from bravenor_err where " + "name=@name " + "order by addtime desc";
                    SqlDataAdapter daCity = new SqlDataAdapter(sql, conCity);
                    daCity.SelectCommand.Parameters.AddWithValue("@name", Session["name"].ToString());
                    daCity.Fill(dsCity);
                    DataGrid1.DataSource = dsCity;
                    DataGrid1.DataBind();
                    // Counts every row the query returned, not just the rows on the current page.
                    int i = dsCity.Tables[0].Rows.Count;
                    gongjr.Text = "总共" + i.ToString() + "条记录";
                    dsCity.Dispose();
                }
                catch (Exception ex)
                {
                    // Any failure in the query or binding ends here; the alert and redirect script
                    // is written, and the method returns normally.
                    ex.GetBaseException();
                    Response.Write("<script languge=javascript'>alert('对不起，您的帐号已被删除，请从新注册！谢谢');window.location.href='../index.aspx'</script>");
                }
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
            }
        }

        #region pd

        //判断页面
        public void pd()
        {
            // On the first page both backward buttons are disabled; with a single page this test
            // and the next are both true, so all four end up disabled.
            if (DataGrid1.CurrentPageIndex == 0)
            {
                bong.Enabled = false;
                sont.Enabled = false;
            }
            else
            {
                bong.Enabled = true;
                sont.Enabled = true;
            }
            if (DataGrid1.CurrentPageIndex == DataGrid1.PageCount - 1)
            {
                xone.Enabled = false;
                zont.Enabled = false;
            }
            else
            {
                xone.Enabled = true;
                zont.Enabled = true;
            }
            // Tests the session object rather than the "name" key; Page_Load has already ended the
            // request when that key is missing.
            if (Session != null)
            {
                try
                {
                    DataSet dsCity = new DataSet();
                    // Repeats the query of dg only to learn whether the user has any records: zero
                    // rows hides Panel1 and shows Panel2, any row does the reverse.
                    string sql = "select id,name,Title,ISNULL((select top 1 ('<BR> 最新回复："
                        + "'+Username+'| '+cast(AddTime as char)) from Bravenor_Comment where Err_ID=bravenor_err.id order by AddTime desc),'') as FeedBack,"
                        + "key2,key3,addtime from bravenor_err where " + "name=@name " + "order by addtime desc";
                    SqlDataAdapter daCity = new SqlDataAdapter(sql, conCity);
                    daCity.SelectCommand.Parameters.AddWithValue("@name", Session["name"].ToString());
                    daCity.Fill(dsCity);
                    if (dsCity.Tables[0].Rows.Count == 0)
                    {
                        Panel1.Visible = false;
                        Panel2.Visible = true;
                    }
                    else
                    {
                        Panel1.Visible = true;
                        Panel2.Visible = false;
                    }
                    dsCity.Dispose();
                }
                catch (Exception ex)
                {
                    Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
                    ex.GetBaseException();
                }
            }
            else
            {
                Response.Write("<script languge=javascript'>alert('超时');window.location.href='../index.aspx'</script>");
            }
        }

        #endregion

        #region Ys

        public void Ys()
        {
            // CurrentPageIndex is zero-based, so index 2 of 5 pages shows "3/5页".
            int Total = DataGrid1.PageCount;
            int Current = DataGrid1.CurrentPageIndex + 1;
            yesu.Text = Current.ToString() + "/" + Total.ToString() + "页";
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound_1);
            this.bong.Click += new System.EventHandler(this.bong_Click);
            this.xone.Click += new System.EventHandler(this.xone_Click);
            this.sont.Click += new System.EventHandler(this.sont_Click);
            this.zont.Click += new System.EventHandler(this.zont_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        #region 上下首尾页
        /// <summary>
        /// Each navigation handler sets the page index, then rebinds with dg before calling pd and
        /// Ys, because PageCount and the button states come from the new binding.
        /// </summary>
        private void bong_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = 0;
            dg();
            pd();
            Ys();
        }

        private void sont_Click(object sender, System.EventArgs e)
        {
            // The guards keep the index in range: on page 0 this button does nothing, and with
            // PageCount 4 the next-page button stops at index 3.
            if (DataGrid1.CurrentPageIndex > 0)
            {
                DataGrid1.CurrentPageIndex--;
                dg();
                pd();
                Ys();
            }

        }

        private void xone_Click(object sender, System.EventArgs e)
        {
            if (DataGrid1.CurrentPageIndex < DataGrid1.PageCount - 1)
            {
                DataGrid1.CurrentPageIndex += 1;
                dg();
                pd();
                Ys();
            }
        }

        private void zont_Click(object sender, System.EventArgs e)
        {
            DataGrid1.CurrentPageIndex = DataGrid1.PageCount - 1;
            dg();
            pd();
            Ys();
        }

        #endregion

        #region linki
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }
        private void LinkButton3_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
            Response.Write("<script language='jscript'>");
            Response.Write("top.window.location='../../index.aspx'");
            Response.Write("</script>");
        }

        #endregion

        #region selectDG

        private void DataGrid1_ItemDataBound_1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are changed; header, footer and pager items pass through untouched.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The cell text must parse as a Boolean ("True" or "False", in any case); any
                // other text throws FormatException. False shows 否 and true shows 是.
                if (Convert.ToBoolean(e.Item.Cells[3].Text) == false)
                {
                    e.Item.Cells[3].Text = "否";
                }
                else
                {
                    e.Item.Cells[3].Text = "是";
                }
                if (Convert.ToBoolean(e.Item.Cells[4].Text) == false)
                {
                    e.Item.Cells[4].Text = "否";
                }
                else
                {
                    e.Item.Cells[4].Text = "是";
                }
                // The mouseover script keeps the row's current background in the client variable c
                // so that mouseout can restore it.
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#c8dbed'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
                HyperLink hly = (HyperLink)e.Item.FindControl("HyperErr");
                HyperLink del = (HyperLink)e.Item.FindControl("hlkSee");
                // Cell 5 is cut to its first 20 characters, so a 25-character title keeps 20; the
                // link then shows it in grey with the cell 6 text appended in blue.
                if (e.Item.Cells[5].Text.Length > 20)
                    e.Item.Cells[5].Text = e.Item.Cells[5].Text.Substring(0, 20);
                hly.Text = "<font color=#404040>" + e.Item.Cells[5].Text + "</font>";
                hly.Text += "<font color=Blue>" + e.Item.Cells[6].Text + "</font>";//最新回复
                hly.NavigateUrl = "myrepair_modi.aspx?id=" + e.Item.Cells[0].Text + "";
            }
        }
        #region 触发事件·带有选中行的ID值
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Session "id" carries the chosen row to myrepair_show.aspx; Response.Redirect ends
            // this response, so nothing after it runs.
            if (e.CommandName == "err")
            {
                Session["errText"] = "index";
                Session["id"] = e.Item.Cells[0].Text;
                Response.Redirect("myrepair_show.aspx");
            }
        }
        #endregion

        #endregion
	}
}
