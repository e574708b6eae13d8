/*
 * Reads, adds and deletes rows of the Bravenor_Comment table, keyed by Err_ID for the error a
 * comment belongs to and by CommentID for the comment itself. Each method gets its own
 * SqlConnection from GLOBAL.DB.creatCon() and shares no state with the others, so calls may come
 * in any order. Queries return a filled DataSet. Inserts and deletes also run through
 * SqlDataAdapter.Fill, which opens and closes the connection around the command and leaves the
 * DataSet empty.
 */
using System;
using System.Data;
using System.Data .SqlClient ;

namespace err.cc
{
	/// <summary>
	/// Bravenor_Comment 的摘要说明。
	/// </summary>
	public class Bravenor_Comment
	{
		public DataSet selectBravenor_Comment(string Err_ID)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			string sql="select * from Bravenor_Comment where Err_ID=@Err_ID order by CommentID ";
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			// Err_ID arrives as text and is converted here. "42" becomes 42L, a null string
			// becomes 0, and non-numeric text throws FormatException before any query runs.
			adp.SelectCommand.Parameters.Add("@Err_ID",SqlDbType.BigInt).Value=System.Convert.ToInt64(Err_ID);
			adp.Fill(ds);
			return ds;
		}
		
		public void insertBravenor_Comment(string Username,int Err_ID,string Content)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			string sql="insert into Bravenor_Comment (Username,Err_ID,Content) values(@Username,@Err_ID,@Content)";
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			// Null user names and contents are stored as empty strings, not as SQL NULL.
			adp.SelectCommand.Parameters.Add("@Username",SqlDbType.NVarChar).Value=Username==null?"":Username;
			adp.SelectCommand.Parameters.Add("@Err_ID",SqlDbType.Int).Value=Err_ID;
			adp.SelectCommand.Parameters.Add("@Content",SqlDbType.NVarChar).Value=Content==null?"":Content;
			adp.Fill(ds);
		}

		/// <summary>
		/// 读取错误编号
		/// </summary>
		public DataSet selectBravenor_Comment()
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			// distinct gives one row per error that has at least one comment.
			string sql="select distinct Err_ID from Bravenor_Comment";
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			adp.Fill(ds);
			return ds;
		}


		/// <summary>
		/// 删除指定编号的评论
		/// </summary>
		public void deleteBravenor_Comment(int CommentID)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			string sql="delete from Bravenor_Comment where CommentID=@CommentID";
			SqlDataAdapter adp=new SqlDataAdapter(sql,conn);
			adp.SelectCommand.Parameters.Add("@CommentID",SqlDbType.Int).Value=CommentID;
			adp.Fill(ds);
		}

		/// <summary>
		/// 添加系统评论
		/// </summary>
		public void sp_AddComment(string Username,int Err_ID,string Content)
		{
			// Unlike insertBravenor_Comment, this path opens the connection itself and calls the
			// sp_AddComment procedure, so Close has to come after ExecuteNonQuery. The int Err_ID
			// is widened to a BigInt parameter.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_AddComment";
			SqlParameter Username_=new SqlParameter("@Username",SqlDbType.NVarChar,50);
			Username_.Value=Username;
			cmd.Parameters.Add(Username_);
			SqlParameter Err_ID_=new SqlParameter("@Err_ID",SqlDbType.BigInt);
			Err_ID_.Value=Err_ID;
			cmd.Parameters.Add(Err_ID_);
			SqlParameter Content_=new SqlParameter("@Content",SqlDbType.NText);
			Content_.Value=Content;
			cmd.Parameters.Add(Content_);
			cmd.ExecuteNonQuery();
			conn.Close();
		}

		/// <summary>
		/// readError.
		/// </summary>
		public System.Data.DataSet sp_GetErr_ID(int Donly)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			adp.SelectCommand=new SqlCommand("sp_GetErr_ID",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter Donly_=new SqlParameter("@Donly",SqlDbType.Int);
			Donly_.Value=Donly;
			adp.SelectCommand.Parameters.Add(Donly_);
			adp.Fill(ds);

			return ds;
		}
	}
}
