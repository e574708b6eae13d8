/*
 * Manages administrator accounts in the bravenor_admin table: login checks, lookups, inserts,
 * changes of rights, login name and password, and deletion. Login goes through sp_AdminLogin and
 * copies its output parameters into the public fields truename, id and Power. Callers should read
 * those fields only after selectBravenor_adminByUsernameOrPassword returns, and one instance keeps
 * the values of its last login. The other methods get a fresh connection each and touch no field.
 * Plain SQL runs through SqlDataAdapter.Fill, which opens and closes the connection itself, while
 * stored procedure calls open the connection first and close it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace err.cc
{
	/// <summary>
	/// bravenor_admin 的摘要说明。
	/// </summary>
	public class bravenor_admin 
	{
		public string truename;
		public int id;
		public string Power ;
		public bravenor_admin()
		{

		}

		/// <summary>
		/// 根据用户名查询用户
		/// </summary>
		public bool selectBravenor_adminByUsernameOrPassword(string Username,string Pwd)
		{
			// The starting true only seeds an Output parameter. The method's result is Mark as
			// reassigned from @Result after Fill, so only a bit value of 1 returns true.
			bool Mark=true;
			string a="";
			truename=a;
			SqlConnection conn=GLOBAL.DB.creatCon();

			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			
			adp.SelectCommand=new SqlCommand("sp_AdminLogin",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter UserName_=new SqlParameter("@UserName",SqlDbType.NVarChar,50);
			UserName_.Value=Username;
			adp.SelectCommand.Parameters.Add(UserName_);
			SqlParameter truename_=new SqlParameter("@truename",SqlDbType.NVarChar,50);
			truename_.Value=truename;
			truename_.Direction=ParameterDirection.Output;
			adp.SelectCommand.Parameters.Add(truename_);
			SqlParameter id_=new SqlParameter("@id",SqlDbType.Int);
			id_.Value=id;
			id_.Direction=ParameterDirection.Output;
			adp.SelectCommand.Parameters.Add(id_);
			SqlParameter Power_=new SqlParameter("@Power",SqlDbType.NVarChar,50);
			Power_.Value=Power;
			Power_.Direction=ParameterDirection.Output;
			adp.SelectCommand.Parameters.Add(Power_);
			SqlParameter Pwd_=new SqlParameter("@Pwd",SqlDbType.NVarChar,50);
			Pwd_.Value=Pwd;
			adp.SelectCommand.Parameters.Add(Pwd_);
			SqlParameter Result=new SqlParameter("@Result",SqlDbType.Bit);
			Result.Value=Mark;
			Result.Direction=ParameterDirection.Output;
			adp.SelectCommand.Parameters.Add(Result);
			
			// Output parameter values can be read only once Fill has finished and closed its
			// reader, so the reads below must stay after this call.
			adp.Fill(ds);
			// A NULL @Result comes back as DBNull, which is not a bool, so it counts as a failed
			// login.
			Mark=Result.Value is bool && (bool)Result.Value;
			// The check keeps int.Parse from running on DBNull, whose text is empty and would make
			// it throw.
			if(id_.Value!=null && id_.Value!=DBNull.Value)
				id=int.Parse(id_.Value.ToString());
			// Convert.ToString turns DBNull into an empty string, so truename and Power are never
			// null after a login call.
			truename=Convert.ToString(truename_.Value);
			Power=Convert.ToString(Power_.Value);
			
			ds.Dispose();
			
			if(Mark==false)
				return false;
			else 
				return true;
		}


		/// <summary>
		/// 按照用户名的查询。
		/// </summary>
		public DataSet selectBravenor_admin(string UserName)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			string sql="select * from Bravenor_admin where UserName=@UserName";

			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			// A null user name is sent as an empty string, so it matches only rows whose UserName
			// is empty.
			adp.SelectCommand.Parameters.Add("@UserName",SqlDbType.NVarChar).Value=UserName==null?"":UserName;
			adp.Fill(ds);
			ds.Dispose();
			return ds;
		}


		/// <summary>
		/// 查询系统用户的信息
		/// </summary>
		public DataSet selectBravenor_adminQ()
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter("sp_GetAllAdmin",conn);
			adp.Fill(ds);
			ds.Dispose();
			return ds;
		}


		/// <summary>
		/// 删除某Id的系统用户
		/// </summary>
		public void deleteBravenor_admin(int id)
		{
			// The finally block closes the connection even when sp_DelAdmin throws.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_DelAdmin";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		
		
		/// <summary>
		/// 添加系统用户
		/// </summary>
		public void InsertBravenor_admin(string username,string password, string adminClass, string power, DateTime addtime,string truename,string schoolname,int Donly)
		{
			// All eight columns are passed as parameters. Null strings become empty strings, while
			// addtime and Donly are sent as given.
			SqlConnection conn=GLOBAL.DB.creatCon();
			string sql="insert into bravenor_admin (username,password,adminClass,power,addtime,truename,schoolname,Donly) values(@username,@password,@adminClass,@power,@addtime,@truename,@schoolname,@Donly)";
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			adp.SelectCommand.Parameters.Add("@username",SqlDbType.NVarChar).Value=username==null?"":username;
			adp.SelectCommand.Parameters.Add("@password",SqlDbType.NVarChar).Value=password==null?"":password;
			adp.SelectCommand.Parameters.Add("@adminClass",SqlDbType.NVarChar).Value=adminClass==null?"":adminClass;
			adp.SelectCommand.Parameters.Add("@power",SqlDbType.NVarChar).Value=power==null?"":power;
			adp.SelectCommand.Parameters.Add("@addtime",SqlDbType.DateTime).Value=addtime;
			adp.SelectCommand.Parameters.Add("@truename",SqlDbType.NVarChar).Value=truename==null?"":truename;
			adp.SelectCommand.Parameters.Add("@schoolname",SqlDbType.NVarChar).Value=schoolname==null?"":schoolname;
			adp.SelectCommand.Parameters.Add("@Donly",SqlDbType.Int).Value=Donly;
			adp.Fill(ds);
		}

		/// <summary>
		/// 权限修改
		/// </summary>
		public void UpdateBravenor_admin(int id,string power,string truename,string schoolname,int Donly)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			// Changes truename, power, schoolname and Donly for one id and leaves username and
			// password to the methods below. An id with no row updates nothing and raises no
			// error.
			string sql="update bravenor_admin set truename=@truename,power=@power,schoolname=@schoolname,Donly=@Donly where id=@id";
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			adp.SelectCommand.Parameters.Add("@truename",SqlDbType.NVarChar).Value=truename==null?"":truename;
			adp.SelectCommand.Parameters.Add("@power",SqlDbType.NVarChar).Value=power==null?"":power;
			adp.SelectCommand.Parameters.Add("@schoolname",SqlDbType.NVarChar).Value=schoolname==null?"":schoolname;
			adp.SelectCommand.Parameters.Add("@Donly",SqlDbType.Int).Value=Donly;
			adp.SelectCommand.Parameters.Add("@id",SqlDbType.Int).Value=id;
			adp.Fill(ds);
		}

		/// <summary>
		/// 只修改登陆名称
		/// </summary>
		public bool UpdateBravenor_adminByUsername(int id,string username)
		{
			// Returns the bit that sp_ChangeAdminUserName writes to @Result, read only after
			// ExecuteNonQuery, with NULL counting as false. Both return paths and any exception
			// pass through finally, which closes the connection.
			bool Mark=false;
			SqlConnection conn=GLOBAL.DB.creatCon();
			
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_ChangeAdminUserName";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			SqlParameter NewNameID=new SqlParameter("@username",SqlDbType.NVarChar,50);
			NewNameID.Value=username;
			cmd.Parameters.Add(NewNameID);
			SqlParameter Result=new SqlParameter("@Result",SqlDbType.Bit);
			Result.Value=Mark;
			Result.Direction=ParameterDirection.Output;
			cmd.Parameters.Add(Result);
			
			try
			{
				cmd.ExecuteNonQuery();
				Mark=Result.Value is bool && (bool)Result.Value;
				if(Mark==false)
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
		/// 修改某个id的密码
		/// </summary>
		public void UpdateBravenor_adminByPassword(int id,string NewUserPwd)
		{
			// Sends the new password for one id to sp_ChangeAdminPwd. The 50-character parameter
			// size cuts longer values, and nothing is returned to tell whether a row changed.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_ChangeAdminPwd";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			SqlParameter NewUserPwd_=new SqlParameter("@NewUserPwd",SqlDbType.NVarChar,50);
			NewUserPwd_.Value=NewUserPwd;
			cmd.Parameters.Add(NewUserPwd_);
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// 修改某个用户名的密码
		/// </summary>
		public void sp_ChangeAdminPwdByUid(string username,string NewUserPwd)
		{
			// Works like the id-based password change, but the account is chosen by username
			// through sp_ChangeAdminPwdByUid.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_ChangeAdminPwdByUid";
			SqlParameter username_=new SqlParameter("@username",SqlDbType.NVarChar,50);
			username_.Value=username;
			cmd.Parameters.Add(username_);
			SqlParameter NewUserPwd_=new SqlParameter("@NewUserPwd",SqlDbType.NVarChar,50);
			NewUserPwd_.Value=NewUserPwd;
			cmd.Parameters.Add(NewUserPwd_);
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}


		/// <summary>
		/// 根据学校的名称和学科名称的查询；来判断此学科下是否有记录。
		/// </summary>
		public DataSet selectBravenor_adminBySchoolnameOrSubjects(string schoolname,string Subjects)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			// Both conditions must hold. Null arguments are sent as empty strings, so a row whose
			// column is NULL is never matched.
			SqlDataAdapter adp=new SqlDataAdapter("select * from bravenor_admin where schoolname=@schoolname and Subjects=@Subjects",conn);
			adp.SelectCommand.Parameters.Add("@schoolname",SqlDbType.NVarChar).Value=schoolname==null?"":schoolname;
			adp.SelectCommand.Parameters.Add("@Subjects",SqlDbType.NVarChar).Value=Subjects==null?"":Subjects;
			adp.Fill(ds);
			return ds;

		}

		/// <summary>
		/// 按照用户名的查询。
		/// </summary>
		public DataSet selectBravenor_adminByUsername(string username)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter("select * from bravenor_admin where username=@username",conn);
			// A null username is sent as an empty string, so it finds only rows whose username is
			// empty.
			adp.SelectCommand.Parameters.Add("@username",SqlDbType.NVarChar).Value=username==null?"":username;
			adp.Fill(ds);
			return ds;

		}
	}
}
