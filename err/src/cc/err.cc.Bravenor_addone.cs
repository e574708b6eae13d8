/*
 * Loads the province list by sending sp_BindProvince as plain command text, which SQL Server runs
 * as a parameterless procedure call, and returns the rows in a DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls ;

namespace err.cc
{
	/// <summary>
	/// bravenor_addone 的摘要说明。
	/// </summary>
	public class bravenor_addone
	{
		public bravenor_addone()
		{
		}

		/// <summary>
		/// 查询所有的省份。
		/// </summary>
		public DataSet  selectBravenor_addone()
		{
			DataSet ds=new DataSet();
			SqlConnection conn=GLOBAL.DB.creatCon();
			SqlDataAdapter adp=new SqlDataAdapter("sp_BindProvince",conn);
			adp.Fill(ds);
			return ds;
		}
	}
}
