/*
 * Reads and writes school-and-subject pairs in bravenor_Only through ADO.NET. Each method opens
 * its own connection from DB.creatCon, and the methods share no state. Reads go through
 * SqlDataAdapter.Fill, which opens a closed connection and closes it again, so those methods never
 * call Open. Writes open the connection themselves, run one stored procedure with ExecuteNonQuery
 * and close the connection in a finally. The insert and the update return the bit the procedure
 * writes to @Result.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using err.GLOBAL;

namespace err.cc
{
	/// <summary>
	/// School and subject pairs that may be administered, kept in bravenor_Only.
	/// </summary>
	public class bravenor_Only
	{
		/// <summary>
		/// Passes both values to sp_GetAdminID and returns every result set it produces, one
		/// DataTable per set. Both parameters are NVarChar(50), so a longer string is cut to 50
		/// characters by the parameter size before it is sent.
		/// </summary>
		public DataSet selectBravenor_OnlyBySchoolArSubjects(string School, string Subjects)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_GetAdminID", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@School", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = School;
			sda.SelectCommand.Parameters.Add(parm);

			parm = new SqlParameter("@Subjects", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = Subjects;
			sda.SelectCommand.Parameters.Add(parm);

			sda.Fill(ds);
			return ds;
		}

		/// <summary>
		/// The text is only the procedure name, under the adapter's default CommandType.Text. SQL
		/// Server runs a batch that begins with a procedure name as a call to that procedure, so
		/// this form can pass no parameters.
		/// </summary>
		public System.Data.DataSet selectBravenor_Only2()
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_selectBravenor_Only2", conn);

			sda.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Uses the same pattern as the school-and-subject lookup, with the school alone, through
		/// sp_selectBravenor_OnlyBySchool.
		/// </summary>
		public DataSet selectBravenor_OnlyBySchool(string School)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter();

			sda.SelectCommand = new System.Data.SqlClient.SqlCommand("sp_selectBravenor_OnlyBySchool", conn);
			sda.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parm = new SqlParameter("@School", System.Data.SqlDbType.NVarChar, 50);
			parm.Value = School;
			sda.SelectCommand.Parameters.Add(parm);

			sda.Fill(ds);

			return ds;
		}

		/// <summary>
		/// Runs sp_GetAllWarrant with no filter and returns whatever result sets it yields.
		/// </summary>
		public DataSet selectBravenor_Only()
		{
			DataSet ds = new DataSet();
			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("sp_GetAllWarrant", conn);
			sda.Fill(ds);
			return ds;
		}

		public void deleteBravenor_Only(int id)
		{
			SqlConnection conn = DB.creatCon();
			// Open is called before the try, so a failure to open propagates without reaching the
			// finally. Once the connection is open, the finally closes it whether or not the
			// procedure throws.
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_DelWarrant";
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

		public bool InsertBravenor_Only(string School, string Subjects)
		{
			bool result = false;
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_AddWarrant";
			SqlParameter paramSchool = new SqlParameter("@School", System.Data.SqlDbType.NVarChar, 50);
			paramSchool.Value = School;
			sdrTemp.Parameters.Add(paramSchool);

			SqlParameter paramSubjects = new SqlParameter("@Subjects", System.Data.SqlDbType.NVarChar, 50);
			paramSubjects.Value = Subjects;
			sdrTemp.Parameters.Add(paramSubjects);


			// @Result is an Output parameter, so its value is read back from the procedure after
			// ExecuteNonQuery returns. The false assigned first is only a starting value.
			SqlParameter parmResult = new SqlParameter("@Result", System.Data.SqlDbType.Bit);
			parmResult.Value = result;
			parmResult.Direction = ParameterDirection.Output;
			sdrTemp.Parameters.Add(parmResult);

			try
			{
				sdrTemp.ExecuteNonQuery();

				// If the procedure leaves @Result unset, the value is DBNull and this cast throws;
				// the finally below still closes the connection.
				result = (bool)parmResult.Value;

				// Maps the bit straight through: true from the procedure gives true, and false
				// gives false.
				if (result == false)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			finally
			{
				conn.Close();
			}
		}

		public bool updateBravenor_OnlyBySubjects(int id, string School, string Subjects)
		{
			bool result = false;
			SqlConnection conn = DB.creatCon();
			conn.Open();
			SqlCommand sdrTemp = new SqlCommand();
			sdrTemp.Connection = conn;
			sdrTemp.CommandType = System.Data.CommandType.StoredProcedure;
			sdrTemp.CommandText = "sp_UpdateWarrant";
			SqlParameter paramid = new SqlParameter("@id", System.Data.SqlDbType.Int);
			paramid.Value = id;
			sdrTemp.Parameters.Add(paramid);
			SqlParameter paramSchool = new SqlParameter("@School", System.Data.SqlDbType.NVarChar, 50);
			paramSchool.Value = School;
			sdrTemp.Parameters.Add(paramSchool);
			SqlParameter paramSubjects = new SqlParameter("@Subjects", System.Data.SqlDbType.NVarChar, 50);
			paramSubjects.Value = Subjects;
			sdrTemp.Parameters.Add(paramSubjects);
			SqlParameter paramResult = new SqlParameter("@Result", System.Data.SqlDbType.Bit);
			paramResult.Value = result;
			paramResult.Direction = ParameterDirection.Output;
			sdrTemp.Parameters.Add(paramResult);
			try
			{
				sdrTemp.ExecuteNonQuery();
				// Unlike InsertBravenor_Only, a failed cast here, for example when @Result comes
				// back as DBNull, is caught and ignored. result then keeps its starting false, and
				// the method returns false.
				try
				{
					result = (bool)paramResult.Value;
				}
				catch (Exception er)
				{
					er.GetBaseException();
				}
				if (result == false)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Uses a parameterised text query rather than a procedure. A null argument becomes an
		/// empty string, which matches rows whose column is '' but never rows where the column is
		/// NULL.
		/// </summary>
		public DataSet selectBravenor_OnlyBySubjects(string School, string Subjects)
		{
			DataSet ds = new DataSet();

			SqlConnection conn = DB.creatCon();
			SqlDataAdapter sda = new SqlDataAdapter("select * from bravenor_Only where School=@School and Subjects=@Subjects", conn);
			sda.SelectCommand.Parameters.AddWithValue("@School", School ?? string.Empty);
			sda.SelectCommand.Parameters.AddWithValue("@Subjects", Subjects ?? string.Empty);

			sda.Fill(ds);

			return ds;
		}
	}
}
