/*
 * Serves announcements and their types from bravenor_news and bravenor_news_type. Most reads run a
 * named stored procedure through SqlDataAdapter.Fill, which opens and closes the per-call
 * connection from DB.creatCon. The deletes, the inserts and the news update open the connection
 * themselves and close it in a finally. Type changes are split across addBravenor_news_type,
 * updateBravenor_news_typeByType and deleteBravenor_news_type. Two lookups place an int into the
 * SQL text as a quoted literal.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using err.GLOBAL;
namespace err.cc
{
	public class bravenor_news
	{
		/// <summary>
		/// The text is just the procedure name under the default CommandType.Text, which SQL Server
		/// runs as a call. The other parameterless reads in this class use the same form.
		/// </summary>
		public DataSet selectBravenor_newsByType()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_LastestAnnouncement", conn);

			sda.Fill(ds);
			// Dispose leaves the tables in place, so the caller still reads the filled DataSet
			// after it.
			ds.Dispose();

			return ds;
		}

		/// <summary>
		/// The id arrives as text and is parsed with Convert.ToInt64 before any database work. For
		/// example, "42" becomes 42 and null becomes 0, while non-numeric or out-of-range text
		/// throws FormatException or OverflowException.
		/// </summary>
		public DataSet selectBravenor_newsById(string id)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_GetAHydroPowerDeatails", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@id", System.Data.SqlDbType.BigInt);
			parm.Value = Convert.ToInt64(id);
			sda.SelectCommand.Parameters.Add(parm);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public DataSet selectBravenor_news_typeByTypeGD()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_GetAllNewsType", conn);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public DataSet selectBravenor_newsByTypeByStationery()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_GetALLLetterAnnounce", conn);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public DataSet selectBravenor_newsByTypeByLost()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_GetAllLost", conn);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public DataSet selectBravenor_newsByTypeByUtilities()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_GetAllHydroPower", conn);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		/// <summary>
		/// Filters by a type string of at most 50 characters, cut to that length by the parameter
		/// size, through sp_SelectBravenor_newsByType.
		/// </summary>
		public DataSet sp_SelectBravenor_newsByType(string type)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_SelectBravenor_newsByType", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@type", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = type;
			sda.SelectCommand.Parameters.Add(parm);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public DataSet sp_selectBravenor_news_type()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_selectBravenor_news_type", conn);

			sda.Fill(ds);
			ds.Dispose();


			return ds;
		}

		public void deleteBravenor_news_type(int id)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_DelAnnounce";
			// The int id is widened into a BigInt parameter, so every int value fits.
			SqlParameter paramid = new SqlParameter("@id", System.Data.SqlDbType.BigInt);
			paramid.Value = id;
			sdrTemp.Parameters.Add(paramid);
			try
			{
				sdrTemp.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Runs two statements on the same connection, each through its own Fill. First it loads
		/// the rows that already carry NewType into ds, then it sets type to NewType on the row
		/// with the given id. The update runs whatever the first query returns, and an id that
		/// matches no row changes nothing.
		/// </summary>
		public void updateBravenor_news_typeByType(int id, string NewType)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_news_type where type=@type", conn);
			sda.SelectCommand.Parameters.AddWithValue("@type", NewType ?? string.Empty);
			sda.Fill(ds);
			DataSet dss = new DataSet();
			SqlDataAdapter sdan = new SqlDataAdapter("update bravenor_news_type set type=@type where id=@id", conn);
			sdan.SelectCommand.Parameters.AddWithValue("@type", NewType ?? string.Empty);
			sdan.SelectCommand.Parameters.AddWithValue("@id", id);
			sdan.Fill(dss);
			dss.Dispose();
		}

		/// <summary>
		/// Adds a type through sp_Addjays_news_type. The finally closes the connection even if the
		/// procedure throws.
		/// </summary>
		public void addBravenor_news_type(string type)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_Addjays_news_type";
			SqlParameter parmName = new SqlParameter("@type", System.Data.SqlDbType.NVarChar, 50);
			parmName.Value = type;
			sdrTemp.Parameters.Add(parmName);

			try
			{
				sdrTemp.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}


		public void InsertBravenor_news_type(string type, string title, string content, string counter, string addman)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_AddAnnounce";
			SqlParameter paramtype = new SqlParameter("@type", System.Data.SqlDbType.NVarChar, 50);
			paramtype.Value = type;
			sdrTemp.Parameters.Add(paramtype);
			SqlParameter paramtitle = new SqlParameter("@title", System.Data.SqlDbType.NVarChar, 50);
			paramtitle.Value = title;
			sdrTemp.Parameters.Add(paramtitle);
			SqlParameter paramcontent = new SqlParameter("@content", System.Data.SqlDbType.NText);
			paramcontent.Value = content;
			sdrTemp.Parameters.Add(paramcontent);
			SqlParameter paramcounter = new SqlParameter("@counter", System.Data.SqlDbType.NVarChar, 50);
			paramcounter.Value = counter;
			sdrTemp.Parameters.Add(paramcounter);
			SqlParameter paramaddman = new SqlParameter("@addman", System.Data.SqlDbType.NVarChar, 50);
			paramaddman.Value = addman;
			sdrTemp.Parameters.Add(paramaddman);
			try
			{
				sdrTemp.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		public DataSet selectBravenor_news()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_selectBravenor_news", conn);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}

		public void deleteBravenor_newsById(int id)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_deleteBravenor_news";
			SqlParameter paramid = new SqlParameter("@id", System.Data.SqlDbType.BigInt);
			paramid.Value = id;
			sdrTemp.Parameters.Add(paramid);
			try
			{
				sdrTemp.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// id is a string placed in a BigInt parameter and is converted when the command executes.
		/// Text that is not a whole number therefore fails at ExecuteNonQuery, after the connection
		/// has opened, and the finally still closes it.
		/// </summary>
		public void updateBravenor_news(string id, string type, string title, string content)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_UpdateANews";
			SqlParameter paramid = new SqlParameter("@id", System.Data.SqlDbType.BigInt);
			paramid.Value = id;
			sdrTemp.Parameters.Add(paramid);
			SqlParameter paramtype = new SqlParameter("@type", System.Data.SqlDbType.NVarChar, 50);
			paramtype.Value = type;
			sdrTemp.Parameters.Add(paramtype);
			SqlParameter paramtitle = new SqlParameter("@title", System.Data.SqlDbType.NVarChar, 50);
			paramtitle.Value = title;
			sdrTemp.Parameters.Add(paramtitle);
			SqlParameter paramcontent = new SqlParameter("@content", System.Data.SqlDbType.NText);
			paramcontent.Value = content;
			sdrTemp.Parameters.Add(paramcontent);
			try
			{
				sdrTemp.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		public DataSet selectBravenor_newsByTypeid(int typeid)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			// The int is joined into the text as a quoted literal, so typeid 7 gives where
			// typeid='7', and SQL Server converts that literal for the comparison. Rows come back
			// with the highest id first, and content is not selected.
			SqlDataAdapter sda = new SqlDataAdapter("select id,type,title,counter,addtime,typeid from bravenor_news where typeid='" + typeid + "' order by id desc", conn);

			sda.Fill(ds);

			return ds;
		}

		public DataSet selectBravenor_news_typeById(int id)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			// Same quoted-int pattern as selectBravenor_newsByTypeid; the result holds at most the
			// rows whose id equals this value.
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_news_type where id='" + id + "'", conn);

			sda.Fill(ds);

			return ds;
		}
	}
}
