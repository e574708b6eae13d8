/*
 * Loads the cities of one province by calling sp_BindCity with the province name as its only
 * parameter and returns the rows in a DataSet.
 */
using System.Data;
using System.Data.SqlClient;

namespace err.cc
{
	/// <summary>
	/// bravenor_addtwo 的摘要说明。
	/// </summary>
	public class bravenor_addtwo
	{
		public bravenor_addtwo()
		{
		}

		/// <summary>
		/// 按省份查询城市
		/// </summary>
		public DataSet selectBravenor_addtwoByProvince(string Province)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			adp.SelectCommand=new SqlCommand("sp_BindCity",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			// The parameter size is 50, so longer names are cut before they reach the procedure.
			SqlParameter Province_=new SqlParameter("@Province",SqlDbType.NVarChar,50);
			Province_.Value=Province;
			adp.SelectCommand.Parameters.Add(Province_);
			adp.Fill(ds);
			return ds;
		}
	}
}
