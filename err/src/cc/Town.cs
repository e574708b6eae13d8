/*
 * Reads and changes province records (bravenor_addone) and city records (bravenor_addtwo), with
 * each method taking a fresh connection from GLOBAL.DB.creatCon. Reads go through SqlDataAdapter,
 * which opens and closes a closed connection on its own; they run against either stored procedures
 * or parameterized SELECT statements. Writes open the connection explicitly, run a stored
 * procedure with ExecuteNonQuery and close the connection in a finally block.
 * updateBravenor_addone learns the outcome from a bit output parameter, @Result, which the
 * procedure sets. A city is tied to its province through the province's numeric id, passed as
 * @ProvinceID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace err.cc
{
	/// <summary>
	/// Town 的摘要说明。
	/// </summary>
	public class Town
	{
		//查询
		public DataSet selectBravenor_addone()
		{
			DataSet myDataSet=new DataSet();

			SqlConnection myConnection=GLOBAL.DB.creatCon();
			// A command built from a string defaults to CommandType.Text, so the bare procedure
			// name is sent as a batch that SQL Server runs as a parameterless EXEC.
			SqlDataAdapter myadapter=new SqlDataAdapter("sp_BindProvince",myConnection);
			myadapter.Fill(myDataSet);
			
			myDataSet.Dispose();
			return myDataSet;
		}
		//修改省份
		public bool updateBravenor_addone(int id,string Newprovince)
		{
			bool myms=false;
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			
			myConnection.Open();
			SqlCommand mycommand=new SqlCommand();
			mycommand.Connection=myConnection;
			mycommand.CommandType=CommandType.StoredProcedure;
			mycommand.CommandText="sp_UpdateProvice";
			// Once the parameter is sent, the new name is cut to at most 50 characters.
			SqlParameter myid=new SqlParameter("@id",SqlDbType.Int);
			myid.Value=id;
			mycommand.Parameters.Add(myid);
			SqlParameter mynewprovinc=new SqlParameter("@Newprovince",SqlDbType.VarChar,50);
			mynewprovinc.Value=Newprovince;
			mycommand.Parameters.Add(mynewprovinc);
			SqlParameter Result_pw=new SqlParameter("@Result",SqlDbType.Bit);
			Result_pw.Value=myms;
			Result_pw.Direction=ParameterDirection.Output;
			mycommand.Parameters.Add(Result_pw);
			
			try
			{
				mycommand.ExecuteNonQuery();
				// If the procedure never sets @Result, the value is DBNull and Convert.ToBoolean
				// throws InvalidCastException. Otherwise 1 maps to true and 0 to false.
				myms=Convert.ToBoolean(Result_pw.Value);
				if (myms==false)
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
				// Runs on every exit, so the connection is released even when ExecuteNonQuery or
				// the conversion throws.
				myConnection.Close();
			}
		}
		//查询省份
		public DataSet selectBravenor_addoneByAddoneArId(int id,string addone)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter("select * from bravenor_addone where id=@id and addone=@addone",myconnection);
			myadapter.SelectCommand.Parameters.Add("@id",SqlDbType.Int).Value=id;
			// A null addone is sent as an empty string, so the query matches rows whose addone is
			// empty instead of sending NULL. Because no size is given, the NVarChar length is
			// taken from the value.
			myadapter.SelectCommand.Parameters.Add("@addone",SqlDbType.NVarChar).Value=(addone==null)?"":addone;
			// An id/addone pair with no match gives one table with zero rows, not an exception.
			myadapter.Fill(myDataSet);
			myDataSet.Dispose();
			return myDataSet;
		}
        //添加省份
		public void InsertBravenor_addone(string NewProvince)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			myconnection.Open();
			SqlCommand myCommand=new SqlCommand();
			myCommand.Connection=myconnection;
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText="sp_AddAProvince";
		 	// Province names longer than 50 characters are truncated when the parameter is sent.
		 	SqlParameter myaddone=new SqlParameter("@NewProvince",SqlDbType.NVarChar,50);
			myaddone.Value=NewProvince;
			myCommand.Parameters.Add(myaddone);
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myconnection.Close();
			}
		}
		//删除省份
		public void DeleteBravenor_addone(int id)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			myconnection.Open();
			SqlCommand myCommand=new SqlCommand();
			myCommand.Connection=myconnection;
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText="sp_DelProvice";
			SqlParameter myaddone=new SqlParameter("@id",SqlDbType.Int);
			myaddone.Value=id;
			myCommand.Parameters.Add(myaddone);
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myconnection.Close();
			}
		}
		//查询省份addone
		public DataSet selectBravenor_addoneByAddone(string addone)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter("select * from bravenor_addone where addone=@addone",myconnection);
			// A null argument becomes an empty string, following the same rule as
			// selectBravenor_addoneByAddoneArId.
			myadapter.SelectCommand.Parameters.Add("@addone",SqlDbType.NVarChar).Value=(addone==null)?"":addone;
			myadapter.Fill(myDataSet);
			myDataSet.Dispose();
			return myDataSet;
		}

        //查询城市
		public DataSet selectBravenor_addtwoByAddone(string Province)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter();
           
			// An explicit SqlCommand is needed here so that CommandType can be set to
			// StoredProcedure and @Province attached before Fill runs.
			myadapter.SelectCommand =new SqlCommand("sp_BindCity",myconnection);
			myadapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter p_n=new SqlParameter("@Province",SqlDbType.NVarChar,50);
			// A null Province is not mapped to an empty string here. A parameter whose Value is
			// null is not sent, so the call fails unless the procedure declares a default for
			// @Province.
			p_n.Value=Province;
			myadapter.SelectCommand.Parameters.Add(p_n);
			
			myadapter.Fill(myDataSet);
			myDataSet.Dispose();
			return myDataSet;
		}
		//查询城市addtwo
		public DataSet selectBravenor_addtwoByOne(string twd)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter("select * from bravenor_addtwo where addtwo=@addtwo",myconnection);
			// A null twd becomes an empty string before the query runs.
			myadapter.SelectCommand.Parameters.Add("@addtwo",SqlDbType.NVarChar).Value=(twd==null)?"":twd;
			myadapter.Fill(myDataSet);
			myDataSet.Dispose();
			return myDataSet;
		}
        
		//添加城市
		public void InsertBravenor_addtwo(int id,string NewCity)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			myconnection.Open();
			SqlCommand myCommand=new SqlCommand();
			myCommand.Connection=myconnection;
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText="sp_AddACity";
			// id is the id of the owning province. Whether it must match an existing row is left
			// to sp_AddACity.
			SqlParameter myaddone=new SqlParameter("@ProvinceID",SqlDbType.Int);
			myaddone.Value=id;
			myCommand.Parameters.Add(myaddone);
			SqlParameter addtw=new SqlParameter("@NewCity",SqlDbType.NVarChar,50);
			addtw.Value=NewCity;
			myCommand.Parameters.Add(addtw);
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myconnection.Close();
			}
		}
		//删除城市
		public void deleteBravenor_addtwo(int id)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			myconnection.Open();
			SqlCommand myCommand=new SqlCommand();
			myCommand.Connection=myconnection;
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText="sp_DelCity";
			SqlParameter myaddone=new SqlParameter("@id",SqlDbType.Int);
			myaddone.Value=id;
			myCommand.Parameters.Add(myaddone);
			try
			{
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				myconnection.Close();
			}
			
		}

		public Town()
		{
		}
	}
}
