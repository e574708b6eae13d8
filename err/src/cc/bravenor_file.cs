/*
 * Reads and writes person records in bravenor_file, mixing stored procedures with parameterised
 * text queries. Each method builds its own connection from DB.creatCon. The query, insert and
 * update methods rely on SqlDataAdapter.Fill to open and close that connection, while the delete
 * opens it explicitly and closes it in a finally. The text-query methods replace null strings with
 * empty strings before binding, whereas the stored-procedure methods pass their arguments as
 * given. Insert and update stamp addtime with the current local time as text, and nothing is
 * cached between calls.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using err.GLOBAL;
namespace err.cc
{
	/// <summary>
	/// Holds no state: each method builds its own connection and command, so any instance can call
	/// the methods in any order.
	/// </summary>
	public class bravenor_file
	{

		public bool selectjays_fileByjays_schoolid(string SchoolID)
		{

			bool result = true;
			DataSet ds = new DataSet();
			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new SqlCommand("sp_CheckSchoolID", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@SchoolID", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = SchoolID;
			sda.SelectCommand.Parameters.Add(parm);

			parm = new SqlParameter("@Result", System.Data.SqlDbType.Bit);
			parm.Value = result;
			parm.Direction = ParameterDirection.Output;
			sda.SelectCommand.Parameters.Add(parm);

			// Output parameters are filled once the reader behind Fill is closed, and Fill closes
			// it before returning, so @Result can be read on the following lines.
			sda.Fill(ds);
			ds.Dispose();
			// A DBNull in @Result makes this cast throw InvalidCastException. No finally is needed
			// here, because Fill has already closed the connection.
			result = (bool)parm.Value;
			if (result == false)
				return false;
			else
				return true;
		}
		public void InsertBravenor_file(string bravenor_turename, string bravenor_schoolname, string bravenor_schoolid, string bravenor_dorm, int sex, string bravenor_add1, string bravenor_add2, string master, string bravenor_contact)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("insert into bravenor_file (bravenor_truename,bravenor_schoolname,bravenor_schoolid,bravenor_dorm,bravenor_add1,bravenor_add2,bravenor_contact,sex,addtime,master) values(@bravenor_truename,@bravenor_schoolname,@bravenor_schoolid,@bravenor_dorm,@bravenor_add1,@bravenor_add2,@bravenor_contact,@sex,@addtime,@master)", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_truename", bravenor_turename ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_dorm", bravenor_dorm ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_add1", bravenor_add1 ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_add2", bravenor_add2 ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_contact", bravenor_contact ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@sex", sex);
			// addtime is sent as DateTime.Now formatted by the current thread culture, as a string
			// and not a DateTime, so the stored value depends on that format and the column it
			// lands in.
			sda.SelectCommand.Parameters.AddWithValue("@addtime", System.DateTime.Now.ToString());
			sda.SelectCommand.Parameters.AddWithValue("@master", master ?? string.Empty);

			sda.Fill(ds);
		}

		/// <summary>
		/// Returns the rows sp_GetAllUser yields for the given school name and the second filter
		/// value, both passed unchanged.
		/// </summary>
		public DataSet selectBravenor_file(string bravenor_schoolname, string bravenor_special)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new SqlCommand("sp_GetAllUser", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@bravenor_schoolname", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = bravenor_schoolname;
			sda.SelectCommand.Parameters.Add(parm);
			parm = new SqlParameter("@bravenor_special", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = bravenor_special;
			sda.SelectCommand.Parameters.Add(parm);
			sda.Fill(ds);
			// Disposing a DataSet does not clear its tables, so the caller still receives the
			// filled data.
			ds.Dispose();

			return ds;
		}

		public DataSet selectBravenor_fileBySchool(string bravenor_schoolname)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_file where bravenor_schoolname=@bravenor_schoolname", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? string.Empty);

			sda.Fill(ds);
			ds.Dispose();

			return ds;
		}


		/// <summary>
		/// Deletes by integer id through sp_DelAuser. The connection is closed in a finally, so an
		/// exception from ExecuteNonQuery does not leave it open.
		/// </summary>
		public void deleteBravenor_fileById(int id)
		{
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_DelAuser";
			SqlParameter paramid = new SqlParameter("@id", System.Data.SqlDbType.Int);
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
		/// Overwrites every editable column of the row with the given id and refreshes addtime, so
		/// the stored time becomes the time of the last edit. School name and school id are left as
		/// they were. An id that matches no row changes nothing and raises no error.
		/// </summary>
		public void UpdateBravenor_file(int id, string bravenor_turename, string bravenor_dorm, int sex, string bravenor_add1, string bravenor_add2, string master, string bravenor_contact)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("update bravenor_file set bravenor_truename=@bravenor_truename,bravenor_dorm=@bravenor_dorm,sex=@sex,bravenor_add1=@bravenor_add1,bravenor_add2=@bravenor_add2,master=@master,bravenor_contact=@bravenor_contact,addtime=@addtime where id=@id", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_truename", bravenor_turename ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_dorm", bravenor_dorm ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@sex", sex);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_add1", bravenor_add1 ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_add2", bravenor_add2 ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@master", master ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_contact", bravenor_contact ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@addtime", DateTime.Now.ToString());
			sda.SelectCommand.Parameters.AddWithValue("@id", id);

			sda.Fill(ds);
		}

		public DataSet selectBravenor_fileByBravenor_schoolname(string schoolid)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter();
			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_GetSpecial", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			SqlParameter parm = new SqlParameter("@schoolid", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = schoolid;
			sda.SelectCommand.Parameters.Add(parm);

			sda.Fill(ds);

			return ds;
		}

		/// <summary>
		/// Loads every row of bravenor_file with no filter or paging, so the result grows with the
		/// table.
		/// </summary>
		public DataSet selectBravenor_fileByQuan()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_file", conn);

			sda.Fill(ds);

			return ds;
		}
		/// <summary>
		/// Passes all three values unchanged to sp_GetDormForChoice. Unlike in the text-query
		/// methods here, a null argument is not replaced by an empty string.
		/// </summary>
		public DataSet selectBravenor_dileByTruenameOrSchoolidOrSchoolname(string bravenor_truename, string bravenor_schoolid, string bravenor_schoolname)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter();
			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_GetDormForChoice", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			SqlParameter parm = new SqlParameter("@bravenor_truename", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = bravenor_truename;
			sda.SelectCommand.Parameters.Add(parm);
			parm = new SqlParameter("@bravenor_schoolid", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = bravenor_schoolid;
			sda.SelectCommand.Parameters.Add(parm);
			parm = new SqlParameter("@bravenor_schoolname", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = bravenor_schoolname;
			sda.SelectCommand.Parameters.Add(parm);
			sda.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Same query as selectBravenor_FileByBravenor_schoolidOrBravenor_schoolname: both fields must match,
		/// not either one.
		/// </summary>
		public DataSet selectBravenor_FileByTruename(string bravenor_schoolid, string bravenor_schoolname)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_file where bravenor_schoolid=@bravenor_schoolid and bravenor_schoolname=@bravenor_schoolname", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? string.Empty);
			sda.Fill(ds);
			return ds;
		}
		/// <summary>
		/// Example: ('S01', null) looks for rows where bravenor_schoolid is 'S01' and
		/// bravenor_schoolname is ''. Rows whose school name is NULL are therefore not returned.
		/// </summary>
		public DataSet selectBravenor_FileByBravenor_schoolidOrBravenor_schoolname(string bravenor_schoolid, string bravenor_schoolname)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_file where bravenor_schoolid=@bravenor_schoolid and bravenor_schoolname=@bravenor_schoolname", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? string.Empty);
			sda.Fill(ds);
			return ds;
		}
		/// <summary>
		/// Returns every record with the given school id. This can be several rows, because the
		/// query enforces no uniqueness.
		/// </summary>
		public DataSet schoolid(string bravenor_schoolid)
		{
			SqlConnection conn = DB.creatCon();
			DataSet ds = new DataSet();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_file where bravenor_schoolid=@bravenor_schoolid", conn);
			sda.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? string.Empty);
			sda.Fill(ds);
			return ds;

		}
	}

}
