/*
 * Shared static helpers for database work. creatCon builds an unopened SqlConnection from the
 * "conn" app setting, and the excuPro* methods run a named stored procedure on such a connection.
 * Depending on the method, the result is a live SqlDataReader, a filled DataSet or nothing. The
 * reader methods pass ownership of the connection to the reader through
 * CommandBehavior.CloseConnection, so the caller must close the reader; the DataSet and non-query
 * methods close the connection themselves. Reader and non-query calls rethrow SqlException as a
 * plain Exception that carries only the message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;//linked for Page
using System.Security.Cryptography;
using System.Web.Security;//在用户登录时加入的校验方式所用到的命名空间

namespace err.GLOBAL
{
	/// <summary>操作数据库的方法</summary>
	public class DB :Page
	{
		public DB()
		{
		}

		///<summary>创建sql数据库的连接</summary>
		public static SqlConnection creatCon()
		{
			DB n=new DB();
			// ToString throws NullReferenceException if the conn key is missing from appSettings.
			// The connection comes back closed, so each caller opens it or lets a data adapter do
			// so.
			string constr=ConfigurationSettings.AppSettings["conn"].ToString();
			SqlConnection mycon=new SqlConnection(constr);//创建Sql数据库连接
			return mycon;
		}
		
		//数据加密
		public static string EncryptPassword(string PasswordString,string PasswordFormat)
		{
			string result="";
			// Only the exact, case-sensitive strings SHA1 and MD5 are recognized, and the result
			// is the hex digest of the input. Any other format, such as "sha1", yields an empty
			// string.
			if (PasswordFormat =="SHA1")
				result=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(PasswordString, "SHA1");
			else if (PasswordFormat =="MD5")
				result=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(PasswordString, "MD5");
			else
				result="";
			return result;
		}




		//选择对应的数据库和表，并返回DataReader
		public static SqlDataReader excuProDR(string procudureName,SqlParameter[] Parameters)
		{
			SqlConnection myConnection=creatCon();//创建Sql数据库连接
			SqlCommand myCommand=new SqlCommand();
			myCommand.Connection=myConnection;
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText=procudureName;	
			// Parameters must not be null. Add throws if a SqlParameter object already belongs to
			// another command's collection, so callers cannot reuse one array across calls.
			for(int i=0;i<Parameters.Length;i++)
				myCommand.Parameters.Add(Parameters[i]);
			myCommand.Connection=myConnection;
						
			try
			{
				if(myConnection.State==ConnectionState.Closed)
					myConnection.Open();
				// CloseConnection ties the connection's lifetime to the reader: the connection
				// closes when the caller closes the returned reader, so every caller must close
				// it.
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);				
			}
			catch(SqlException SqlExp )
			{
				// On failure no reader exists to own the connection, so it is closed here before
				// the message is rethrown.
				myConnection.Close();
				throw new Exception(SqlExp.Message);
			}
			finally
			{
			}	
		}

		/// <summary>
		/// Same flow as the overload above, for procedures that take no parameters.
		/// </summary>
		public static SqlDataReader excuProDR(string procudureName)
		{
			SqlCommand myCommand=new SqlCommand();
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText=procudureName;
			SqlConnection myConnection=creatCon();//创建Sql数据库连接
			myCommand.Connection=myConnection;
			try
			{
				if(myConnection.State==ConnectionState.Closed)
					myConnection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);				
			}
			catch(SqlException SqlExp )
			{
				myConnection.Close();
				throw new Exception( SqlExp.Message);
			}
			finally
			{
			}	
		}




		//选择对应的数据库和表，并返回DataSet
		public static DataSet excuProDS(string procudureName,SqlParameter[] proParameter)
		{
			SqlConnection myConnection=creatCon();
			// Because the connection is opened explicitly, Fill leaves it open, and only the
			// finally block closes it.
			myConnection.Open();
			SqlCommand myCommand=new SqlCommand();
			DataSet myDataSet=new DataSet();
			SqlDataAdapter mySqlAdapter=new SqlDataAdapter();
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText=procudureName;
			myCommand.Connection=myConnection;
			for(int i=0;i<proParameter.Length;i++)
				myCommand.Parameters.Add(proParameter[i]);

			try
			{
				mySqlAdapter.SelectCommand=myCommand;
				// Fill adds one DataTable for each result set the procedure returns. The data
				// lives in memory, so the tables stay readable after the connection is disposed.
				mySqlAdapter.Fill(myDataSet);
				return myDataSet;
			}
			finally
			{
				myConnection.Close();
				myConnection.Dispose();
				myCommand.Dispose();
				mySqlAdapter.Dispose();
			}
		}
		//没有参数
		public static DataSet excuProDSNoPara(string procudureName)
		{
			SqlConnection myConnection=creatCon();
			myConnection.Open();
			SqlCommand myCommand=new SqlCommand();
			SqlDataAdapter mySqlAdapter=new SqlDataAdapter();
			DataSet myDataSet=new DataSet();
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText=procudureName;
			myCommand.Connection=myConnection;
			try
			{
				mySqlAdapter.SelectCommand=myCommand;
				mySqlAdapter.Fill(myDataSet);
				return myDataSet;
			}
			finally
			{
				myCommand.Dispose();
				mySqlAdapter.Dispose();
				myDataSet.Dispose();
				myConnection.Close();
				myConnection.Dispose();
			}
			
			
		}


		//通过带参数的数据库连接方法
		public static void excuProNonQuery(string procudureName,SqlParameter[] proParameter)
		{
			SqlCommand myCommand=new SqlCommand();
			myCommand.CommandType=CommandType.StoredProcedure;
			myCommand.CommandText=procudureName;
			for(int i=0;i<proParameter.Length;i++)
				myCommand.Parameters.Add(proParameter[i]);
			SqlConnection myConnection=creatCon();
			myCommand.Connection=myConnection;
			try
			{
				if(myConnection.State==ConnectionState.Closed)
				{
					myConnection.Open();
				}			
				 
				// The affected-row count is discarded. Any output parameters the caller supplied
				// are filled in their own SqlParameter objects.
				myCommand.ExecuteNonQuery();
			}
			catch(SqlException SqlExp )
			{
				throw new Exception( SqlExp.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Dispose();
				myConnection.Close();				
			}
		}
        //判断是否含有单引号
		public static bool judgeDot(string test)
		{
			
			int i=0;
			// Counts single-quote characters. The method returns true when the text has none and
			// false when it has at least one. An empty string returns true.
			foreach(char n in test)
			{
				
				if(n.ToString()=="'")//找到特殊字符
				{
					i=i+1;
				}
			}
			if (i>0)
			{
				return false;
			}
			else
			{
				return true;
			}
			
			
		}
	}
}
