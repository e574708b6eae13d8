/*
 * Shows one record's details for printing and exports the print panel as a Word or Excel download.
 * On the first request, DataGridDataSource reads the name query value, drops its last character,
 * and uses the result for two queries: one fills DataGrid2 and the other fills the header labels.
 * While the grid binds, ItemDataBound turns two boolean columns into 是/否 text. btnPrintExcel_Click
 * renders PanPrint to HTML and sends it as a GB2312-encoded attachment, then ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using err.GLOBAL;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;

namespace err.pellerix
{
    public class err_print2 : System.Web.UI.Page
    {
        protected DataGrid DataGrid2;
        protected Label LaShool;
        protected Label LabDorn;
        protected Label LabZong;
        protected Label LabeTime;
        protected Panel PanPrint;
        protected Button btnPrintExcel;
        protected DropDownList ddlSelect;

        public cc.bravenor_err err = new cc.bravenor_err();

        //**************************************
        //初始化页面
        //**************************************
        private void Page_Load(object sender, EventArgs e)
        {
            // Exceptions that escape the session check or binding send the user to Myerr.aspx.
            // Failures inside the query block are caught in DataGridDataSource and never reach
            // here.
            try
            {

                if (Session["schoolname"] != null && Session["Subjects"] != null && Session["truename"] != null && Session["AdminID"] != null && Session["power"] != null && Session["id"] != null && Session["adminClass"] != null && Session["Donly"] != null)
                {
                    if (!IsPostBack)
                        DataGridDataSource();
                }
                else
                {
                    // No Response.End follows here, so the page keeps rendering after the script
                    // while the browser moves to the login page.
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
        }
        
        //***************************************
        //绑定DataGrid
        //***************************************
        public void DataGridDataSource()
        {
            // The value must be present; err_print builds it as the name plus one extra trailing
            // character.
            if (Request.QueryString["name"] != null)
            {
                try
                {
                    // Substring(0, Length - 1) removes that trailing character, so 'Lia' becomes
                    // 'Li'. An empty value gives a length of -1 and throws, and the catch below
                    // absorbs it.
                    DataSet dsName = err.selectBravenor_errByName(Request.QueryString["name"].ToString().Substring(0, Request.QueryString["name"].Length - 1));
                    DataSet dsSchool = err.selectViewPintByName(Request.QueryString["name"].ToString().Substring(0, Request.QueryString["name"].Length - 1));

                    // The grid takes the rows from the first query; the labels come from the
                    // second query only.
                    DataGrid2.DataSource = dsName;
                    DataGrid2.DataBind();
                    // Only the first row of the second query is read. If it has no rows, an
                    // exception is raised here, the catch absorbs it, and the labels stay as they
                    // are in the markup.
                    LaShool.Text = dsSchool.Tables[0].Rows[0]["bravenor_schoolname"].ToString();
                    LabDorn.Text = dsSchool.Tables[0].Rows[0]["dorm"].ToString();
                    LabZong.Text = dsSchool.Tables[0].Rows[0]["c"].ToString();
                    // Stamps the current server time as the print time.
                    LabeTime.Text = DateTime.Now.ToString();
                }
                catch(Exception ee)
                {
                    // The exception is discarded, and the page renders with whatever was bound
                    // before the failure.
                    ee.GetBaseException();
                }
            }

            else
                Response.Write("<script languge=javascript'>alert('这个帐号在过去注册的时候，没有准确的填写数据，因此不能够打印，要是对您造成不变，请原谅，现在请让他在次注册一个正确的帐号');window.location.href='Man_Log.aspx'</script>");
        }//判断是否为空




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
        ///    设计器支持所需的方法 - 不要使用代码编辑器修改
        ///    此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid2_ItemDataBound);
            this.btnPrintExcel.Click += new System.EventHandler(this.btnPrintExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        //********************************
        //打印   数据项处理
        //********************************
        private void DataGrid2_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows are converted; header and footer cells hold no boolean text.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {

                // Cells 3 and 4 hold the bound text of boolean columns. Convert.ToBoolean accepts
                // 'True' or 'False' in any case and throws on any other text, so false shows 否 and
                // true shows 是.
                if (Convert.ToBoolean(e.Item.Cells[3].Text) == false)
                    e.Item.Cells[3].Text = "否";
                else
                    e.Item.Cells[3].Text = "是";

                if (Convert.ToBoolean(e.Item.Cells[4].Text) == false)
                    e.Item.Cells[4].Text = "否";
                else
                    e.Item.Cells[4].Text = "是";
            }
        }

        //**************************************
        //打印表格
        //**************************************
        private void btnPrintExcel_Click(object sender, EventArgs e)
        {

            // The choice is matched by the option's displayed text, so the list captions must
            // match exactly; any other choice sends nothing extra.
            if (ddlSelect.SelectedItem.Text == "MS Word (DOC)")
            {
                // Clears output already buffered, so only the panel's HTML goes into the file.
                Response.Clear();
                Response.Buffer = true;
                // Charset and ContentEncoding are both GB2312, so the Chinese text is written and
                // labelled with the same encoding.
                Response.Charset = "GB2312";
                // The attachment header makes the browser download the HTML as FileName.doc
                // instead of showing it.
                Response.AppendHeader("Content-Disposition", "attachment;filename=FileName.doc");
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/ms-word";
                this.EnableViewState = false;
                CultureInfo ci = new CultureInfo("ZH-CN", true);
                System.IO.StringWriter tw = new System.IO.StringWriter(ci);
                System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);
                // Renders only PanPrint into the string writer; the rest of the page is left out
                // of the export.
                PanPrint.RenderControl(hw);
                Response.Write(tw.ToString());
                // Response.End stops the page lifecycle, so the normal page markup is not appended
                // to the downloaded file.
                Response.End();
            }
            else if (ddlSelect.SelectedItem.Text == "MS Excel (XLS)")
            {
                // Same steps as the Word branch, with an .xls file name and an Excel content type.
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "GB2312";
                Response.AppendHeader("Content-Disposition", "attachment;filename=FileName.xls");
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/ms-excel";
                this.EnableViewState = false;
                CultureInfo ci = new CultureInfo("ZH-CN", true);
                System.IO.StringWriter tw = new System.IO.StringWriter(ci);
                System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);
                PanPrint.RenderControl(hw);
                Response.Write(tw.ToString());
                Response.End();
            }
        }
    }
}
