/*
 * Shows the rows of bravenor_err_type in a grid on the first request. As each row is bound, it
 * fills that row's Label1 with those error type names from record 4 of bravenor_err whose pid
 * matches the row's first cell.
 */
namespace err.galriVo
{
    using err.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class WebForm2 : Page
    {
        /// <summary>
        /// Shared by the grid load and every row lookup; Fill opens and closes it for each query.
        /// </summary>
        public SqlConnection conCity = DB.creatCon();
        protected DataGrid DataGrid1;

        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                Label label = (Label) e.Item.FindControl("Label1");
                DataSet dataSet = new DataSet();
                new SqlDataAdapter("select * from bravenor_err where id=4", this.conCity).Fill(dataSet);
                string[] errTypes = dataSet.Tables[0].Rows[0]["err"].ToString().Split(new char[] { '、' });
                // Stops one short of the end, so text such as "A、B、" yields A and B and skips the
                // empty piece after the last separator.
                for (int i = 0; i < (errTypes.Length - 1); i++)
                {
                    DataSet typeSet = new DataSet();
                    SqlDataAdapter typeAdapter = new SqlDataAdapter("select * from bravenor_err_type1 where type1=@type1", this.conCity);
                    typeAdapter.SelectCommand.Parameters.AddWithValue("@type1", errTypes[i].ToString());
                    typeAdapter.Fill(typeSet);
                    // A type name with no row in bravenor_err_type1 makes Rows[0] throw.
                    if (typeSet.Tables[0].Rows[0]["pid"].ToString() == e.Item.Cells[0].Text)
                    {
                        label.Text = label.Text + " " + errTypes[i].ToString();
                    }
                    base.Response.Write(typeSet.Tables[0].Rows[0]["pid"].ToString());
                }
                if (label.Text == "")
                {
                    label.Text = "无";
                }
            }
        }

        public void DG()
        {
            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter("select * from bravenor_err_type", this.conCity);
            adapter.Fill(dataSet);
            this.DataGrid1.DataSource = dataSet;
            this.DataGrid1.DataBind();
        }

        private void InitializeComponent()
        {
            this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Wires the row-bound and Load handlers during Init, before Load is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request. On postback the grid is rebuilt from view state, so
            // ItemDataBound does not run again.
            if (!base.IsPostBack)
            {
                this.DG();
            }
        }
    }
}
