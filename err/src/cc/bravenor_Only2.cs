/*
 * Lists, filters, adds, updates and deletes school records in bravenor_Only2, with each call
 * taking a fresh connection from GLOBAL.DB.creatCon. Most calls, including the insert and delete
 * procedures and one UPDATE statement, run through SqlDataAdapter.Fill, which opens and closes the
 * connection itself. UpdateBravenor_Only2 instead opens the connection, runs ExecuteNonQuery and
 * closes it in a finally block. The insert and the full update report success through a bit output
 * parameter, @Result, that the stored procedure sets, and the methods turn it into true or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace err.cc
{
	/// <summary>
	/// bravenor_Only2 的摘要说明。
	/// </summary>
	public class bravenor_Only2 
	{
		public bravenor_Only2()//学校操作部分文件
		{
		}

		//查询整个表信息
		public DataSet selectBravenor_Only2()
		{
			DataSet myDataSet=new DataSet();

			SqlConnection myConnection=GLOBAL.DB.creatCon();
			// The command type defaults to Text, so the bare procedure name runs as a
			// parameterless EXEC.
			SqlDataAdapter myadapter=new SqlDataAdapter("sp_GetCollege",myConnection);
			myadapter.Fill(myDataSet);
			return myDataSet;
		}
		//添加数据
		public bool InsertBravenor_Only2(string Province,string City,string School,string Remarks)
		{
			bool myms=false;
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter();

			// Fill is used only to execute the procedure. Output values are populated once Fill
			// has consumed all results, which is why Result_pw is read only after Fill returns.
			myadapter.SelectCommand=new SqlCommand("sp_AddCollege",myConnection);
			myadapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter myProvie=new SqlParameter("@Province",SqlDbType.NVarChar,50);
			myProvie.Value=Province;
			myadapter.SelectCommand.Parameters.Add(myProvie);
			SqlParameter myCity=new SqlParameter("@City",SqlDbType.NVarChar,50);
			myCity.Value=City;
			myadapter.SelectCommand.Parameters.Add(myCity);
			SqlParameter mySchool=new SqlParameter("@School",SqlDbType.NVarChar,50);
			mySchool.Value=School;
			myadapter.SelectCommand.Parameters.Add(mySchool);
			// @Remarks allows 100 characters here, and longer text is truncated when the parameter
			// is sent.
			SqlParameter myRemarks=new SqlParameter("@Remarks",SqlDbType.NVarChar,100);
			myRemarks.Value=Remarks;
			myadapter.SelectCommand.Parameters.Add(myRemarks);
			SqlParameter Result_pw=new SqlParameter("@Result",SqlDbType.Bit);
				Result_pw.Value=myms;
				Result_pw.Direction=ParameterDirection.Output;
				myadapter.SelectCommand.Parameters.Add(Result_pw);
			myadapter.Fill(myDataSet);
			// If the procedure leaves @Result unset, its DBNull value makes Convert.ToBoolean
			// throw InvalidCastException.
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
		//删除
		public void deleteBravenor_Only2(int id)
		{
			SqlConnection myconnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter();
			myadapter.SelectCommand=new SqlCommand("sp_DelCollege",myconnection);
			myadapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter myparId=new SqlParameter("@id",SqlDbType.Int);
			myparId.Value=id;
			myadapter.SelectCommand.Parameters.Add(myparId);
			// Fill runs the delete. The DataSet stays empty unless the procedure also selects
			// rows, and it is not returned.
			myadapter.Fill(myDataSet);
		}


		//修改学校范
		public bool UpdateBravenor_Only2(int id,string Province,string City,string NewSchoolName,string Remarks)
		{
			bool myms=false;
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			
			myConnection.Open();
			SqlCommand mycommand=new SqlCommand();
			mycommand.Connection=myConnection;
			mycommand.CommandType=CommandType.StoredProcedure;
			mycommand.CommandText="sp_UpdateCollege";
			SqlParameter id_pv=new SqlParameter("@id",SqlDbType.Int);
			id_pv.Value=id;
			mycommand.Parameters.Add(id_pv);
			// These are VarChar parameters of size 50, including @Remarks, so longer values are
			// truncated when sent.
			SqlParameter Province_pv=new SqlParameter("@Province",SqlDbType.VarChar,50);
			Province_pv.Value=Province;
			mycommand.Parameters.Add(Province_pv);
			SqlParameter City_pv=new SqlParameter("@City",SqlDbType.VarChar,50);
			City_pv.Value=City;
			mycommand.Parameters.Add(City_pv);
			SqlParameter NewSchoolName_pv=new SqlParameter("@NewSchoolName",SqlDbType.VarChar,50);
			NewSchoolName_pv.Value=NewSchoolName;
			mycommand.Parameters.Add(NewSchoolName_pv);
			SqlParameter Remarks_pv=new SqlParameter("@Remarks",SqlDbType.VarChar,50);
			Remarks_pv.Value=Remarks;
			mycommand.Parameters.Add(Remarks_pv);
			SqlParameter Result_pw=new SqlParameter("@Result",SqlDbType.Bit);
			Result_pw.Value=myms;
			Result_pw.Direction=ParameterDirection.Output;
			mycommand.Parameters.Add(Result_pw);
			try
			{
				mycommand.ExecuteNonQuery();
				// Read only after ExecuteNonQuery returns, because output values are filled when
				// execution completes.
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
				// Runs on every exit path, including both returns above, so the explicitly opened
				// connection is always closed.
				myConnection.Close();
			}
		}


		//通过Sc查询出数据
		public DataSet selectBravenor_Only2BySchool1(string School)
		{
			DataSet myDataSet=new DataSet();
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			SqlDataAdapter myadapter=new SqlDataAdapter("select * from bravenor_Only2 where School=@School",myConnection);
			// A null School becomes an empty string. selectBravenor_Only2Name issues this same
			// query.
			myadapter.SelectCommand.Parameters.Add("@School",SqlDbType.NVarChar).Value=(School==null)?"":School;
			
			myadapter.Fill(myDataSet);
			return myDataSet;
			
		}
		//修改学校范修改--SteDataSet
		public void UpdateBravenor_Only2ByRemarks(int id,string Remarks)
		{
			DataSet myDataSet=new DataSet();
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			// Fill executes the UPDATE through the adapter's SelectCommand. No rows come back, so
			// myDataSet ends empty and only the side effect matters. A null Remarks is stored as
			// an empty string.
			SqlDataAdapter myadapter=new SqlDataAdapter("update bravenor_Only2 set Remarks=@Remarks where id=@id",myConnection);
			myadapter.SelectCommand.Parameters.Add("@Remarks",SqlDbType.NVarChar).Value=(Remarks==null)?"":Remarks;
			myadapter.SelectCommand.Parameters.Add("@id",SqlDbType.Int).Value=id;
			myadapter.Fill(myDataSet);
		}
	


		//以Name方式查询Only2名字列
		public DataSet selectBravenor_Only2Name(string School)
		{
			DataSet myDataSet=new DataSet();

			SqlConnection myConnection=GLOBAL.DB.creatCon();
			SqlDataAdapter myadapter=new SqlDataAdapter("select * from bravenor_Only2 where School=@School",myConnection);
			myadapter.SelectCommand.Parameters.Add("@School",SqlDbType.NVarChar).Value=(School==null)?"":School;
			myadapter.Fill(myDataSet);
			return myDataSet;
		}

		//通过省份查询出数据
		public DataSet selectBravenor_Only2BySchool(string Province)
		{
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter();
            myadapter.SelectCommand=new SqlCommand("sp_GetCollegeForProvice",myConnection);
			myadapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter Province_par=new SqlParameter("@Province",SqlDbType.NVarChar,50);
			// A null Province is sent as no value at all rather than as an empty string, so the
			// call fails unless the procedure gives @Province a default.
			Province_par.Value=Province;
			myadapter.SelectCommand.Parameters.Add(Province_par);
			myadapter.Fill(myDataSet);
			return myDataSet;
		}
		
		//查询学校范围
		public DataSet selectBravenor_Only2BySchoolOrCity(string Province,string City)
		{
			SqlConnection myConnection=GLOBAL.DB.creatCon();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter myadapter=new SqlDataAdapter();
			myadapter.SelectCommand=new SqlCommand("sp_GetCollegeForChoice",myConnection);
			myadapter.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter Province_par=new SqlParameter("@Province",SqlDbType.NVarChar,50);
			SqlParameter City_par=new SqlParameter("@City",SqlDbType.NVarChar,50);
			// Both values are passed as given. A null in either one leaves that parameter unsent,
			// with the same effect as in selectBravenor_Only2BySchool.
			Province_par.Value=Province;
			City_par.Value=City;
			myadapter.SelectCommand.Parameters.Add(Province_par);
			myadapter.SelectCommand.Parameters.Add(City_par);
			myadapter.Fill(myDataSet);
			return myDataSet;

		}
	}
}
