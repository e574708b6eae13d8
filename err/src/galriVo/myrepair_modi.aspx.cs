/*
 * Edits or deletes one repair request, chosen by the "id" query value. Each request first checks
 * that this id is among the records returned for the session "name". The first request then fills
 * the details, binds the category list, whose ItemDataBound loads each row's check boxes, and
 * ticks the boxes named in the stored "err" text. ImageButton1 saves changes only while key2 is
 * false, and ImageButton2 deletes after a browser confirm; both then send the browser to
 * mynote.aspx.
 */
using err.GLOBAL;
using err.cc;
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace err.galriVo
{
    /// <summary>
    /// myrepair_modi 的摘要说明。
    /// </summary>
    public class myrepair_modi : System.Web.UI.Page
    {
        protected DataList DataList1;
        protected DropDownList ddlmonth;
        protected DropDownList ddlday;
        protected DropDownList ddlshi;
        protected ImageButton ImageButton1;
        protected ImageButton ImageButton2;
        protected LinkButton LinkButton3;
        protected TextBox TextBox1;
        /// <summary>
        /// One connection for every adapter on the page; Fill opens and closes it itself.
        /// </summary>
        public SqlConnection conCity = DB.creatCon();
        public String NewsText;
        public bravenor_err ja = new bravenor_err();

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["name"] == null)
            {
                Response.Write("<script languge=javascript'>alert('请重新登入！');window.location.href='../index.aspx'</script>");
                Response.End();
                return;
            }
            // int.Parse throws when "id" is missing or not a number. When no returned row has this
            // id, the alert is written and Response.End stops the request.
            if (ja.selectBravenor_errByName(Session["name"].ToString()).Tables[0].Select("id=" + int.Parse(Request.QueryString["id"].ToString())).Length == 0)
            {
                Response.Write("<script languge=javascript'>alert('这条消息已经被删除，或者已经不存在'); window.location.href='../index.aspx'</script>");
                Response.End();
            }
            if (Page.IsPostBack == false)
            {
                // pddg must follow ListDG, because the check boxes it ticks exist only after
                // DataList1 is bound.
                pddg1();
                ListDG();
                pddg();
            }
            // Added on every request; when the user cancels the confirm, the click returns false
            // and no postback happens.
            ImageButton2.Attributes.Add("onclick", "return confirm('你确定删除吗？')");

        }
        public void ListDG()
        {
            DataSet dsCity = new DataSet();
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err_type", conCity);
            daCity.Fill(dsCity);
            DataList1.DataSource = dsCity;
            DataList1.DataBind();
            // Clear only empties the DataSet; the bound controls keep their items.
            dsCity.Clear();
        }

        public void pddg()
        {
            DataSet dsCity = new DataSet();
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err where id='" + int.Parse(Request.QueryString["id"].ToString()) + "'", conCity);
            daCity.Fill(dsCity);
            string str1 = dsCity.Tables[0].Rows[0]["err"].ToString();
            // The stored text has the '、'-joined form the add and edit handlers build, so "B、A、"
            // splits into "B", "A" and an empty last piece.
            string[] str = str1.Split('、');
            // Writes the last piece into the response ahead of the page markup; for text ending in
            // '、' that piece is empty.
            Response.Write(str[str.Length - 1].ToString());
            int i = str.Length;
            foreach (DataListItem dt in DataList1.Items)
            {
                CheckBoxList cb = (CheckBoxList)dt.FindControl("CheckBoxList1");

                for (int n = 0; n < cb.Items.Count; n++)
                {
                    // Each item is cleared and then ticked when its text equals any piece; the
                    // empty piece matches no item that has text.
                    cb.Items[n].Selected = false;
                    for (int m = 0; m <= i - 1; m++)
                    {
                        if (cb.Items[n].Text == str[m].ToString())
                        {
                            cb.Items[n].Selected = true;
                        }
                    }
                }

            }
        }

        public void pddg1()
        {
            DataSet dsCity = new DataSet();
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err where id='" + int.Parse(Request.QueryString["id"].ToString()) + "'", conCity);
            daCity.Fill(dsCity);
            try
            {
                NewsText = dsCity.Tables[0].Rows[0]["other"].ToString();
                // Binds the whole page, so data-binding expressions in the markup see the NewsText
                // just set.
                this.Page.DataBind();
                string test = dsCity.Tables[0].Rows[0]["booking"].ToString();
                string[] test1 = test.Split('/');
                // A DropDownList may not render with two selected items, so each current choice is
                // cleared before the stored one is selected; booking splits on '/' into the texts
                // for the three lists in order.
                ddlmonth.Items.FindByText(ddlmonth.SelectedItem.Text).Selected = false;
                ddlmonth.Items.FindByText(test1[0].ToString()).Selected = true;
                ddlday.Items.FindByText(ddlday.SelectedItem.Text).Selected = false;
                ddlday.Items.FindByText(test1[1].ToString()).Selected = true;
                ddlshi.Items.FindByText(ddlshi.SelectedItem.Text).Selected = false;
                ddlshi.Items.FindByText(test1[2].ToString()).Selected = true;
                TextBox1.Text = dsCity.Tables[0].Rows[0]["Title"].ToString();

            }
            catch (Exception ex)
            {
                // Any failure, such as a missing row or a stored text absent from its list
                // (FindByText then returns null), ends here, so every step after the failing one
                // is skipped, including the title.
                ex.GetBaseException();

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
            this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
            this.DataList1.ItemDataBound += new DataListItemEventHandler(this.DataList1_ItemDataBound);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            DataSet dsCity = new DataSet();
            Label la = (Label)e.Item.FindControl("LaId");
            CheckBoxList cbl = (CheckBoxList)e.Item.FindControl("CheckBoxList1");
            // Same subtype binding as on the add page: the LaId text must be an integer pid.
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err_type1 where pid='" + int.Parse(la.Text) + "'", conCity);
            daCity.Fill(dsCity);
            cbl.DataSource = dsCity;
            cbl.DataTextField = "type1";
            cbl.DataValueField = "id";
            cbl.DataBind();
        }

        #region 修改报修
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataSet dsCity = new DataSet();
            SqlDataAdapter daCity = new SqlDataAdapter("select * from bravenor_err where id='" + int.Parse(Request.QueryString["id"].ToString()) + "'", conCity);
            daCity.Fill(dsCity);
            try
            {
                // Edits are allowed only while key2 is false; a null key2 fails the cast and, like
                // a missing row, reaches the catch and its "deleted or missing" alert.
                if ((bool)dsCity.Tables[0].Rows[0]["key2"] == false)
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
                                // Builds the same reversed '、'-joined text as the add page, e.g.
                                // "B、A、" for A then B checked, so pddg can tick the boxes again
                                // later.
                                errText = cb.Items[i].Text + "、" + errText;
                            }
                        }
                    }
                    string times1 = ddlmonth.SelectedItem.Text + "/" + ddlday.SelectedItem.Text + "/" + ddlshi.SelectedItem.Text;

                    // Passes the trimmed query id and the raw form field content1; an absent field
                    // makes ToString throw into the catch.
                    ja.updateBravenor_err(Request.QueryString["id"].ToString().Trim(), errText, Request.Form["content1"].ToString(), times1, TextBox1.Text);
                    Response.Write("<script languge=javascript'>alert('修改成功'); window.location.href='mynote.aspx'</script>");

                }
                else
                {
                    Response.Write("<script languge=javascript'>alert('已经被处理了'); window.location.href='mynote.aspx'</script>");
                }
            }
            catch (Exception ex)
            {
                Response.Write("<script languge=javascript'>alert('这条消息已经被删除，或者已经不存在'); window.location.href='../index.aspx'</script>");
                ex.GetBaseException();
            }

        }

        #endregion

        #region 删除报修
        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {

                // No key2 test precedes this call, unlike in the edit handler; any exception from
                // it shows the "deleted or missing" alert.
                ja.deletejays_err(Request.QueryString["id"].ToString());
                Response.Write("<script languge=javascript'>alert('删除成功'); window.location.href='mynote.aspx'</script>");
            }
            catch (Exception ex)
            {
                Response.Write("<script languge=javascript'>alert('这条消息已经被删除，或者已经不存在'); window.location.href='../index.aspx'</script>");
                ex.GetBaseException();
            }

        }
        #endregion

        #region
        private void LinkButton3_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }


        #endregion
    }
}
