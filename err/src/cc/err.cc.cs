/*
 * Stores and reads leave-word messages through stored procedures. It can post a message tagged
 * with a school and a subject, list all messages, or list those for a school ID and school or for
 * a school and subject. It can also load one message by id, edit its content, reply to it and
 * delete it. Each method gets its own connection, and the class holds no state. Commands that
 * change data open the connection, run ExecuteNonQuery and close it. Queries let
 * SqlDataAdapter.Fill open and close the connection and return a DataSet.
 */
using System.Data;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace err.cc
{
	/// <summary>
	/// froum 的摘要说明。
	/// </summary>
	public class froum
	{
		public froum()
		{

		}

		/// <summary>
		/// 添加测的留言
		/// </summary>
		public void InsertFroum(string TureName,string Content,string SchoolID,string School,string Subject)
		{
			// Each argument goes into a sized NVarChar parameter. Content keeps up to 2000
			// characters and the others 50, so longer text is cut before it reaches
			// sp_AddLeaveWord.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_AddLeaveWord";
			SqlParameter TureName_=new SqlParameter("@TureName",SqlDbType.NVarChar,50);
			TureName_.Value=TureName;
			cmd.Parameters.Add(TureName_);
			SqlParameter Content_=new SqlParameter("@Content",SqlDbType.NVarChar,2000);
			Content_.Value=Content;
			cmd.Parameters.Add(Content_);
			SqlParameter SchoolID_=new SqlParameter("@SchoolID",SqlDbType.NVarChar,50);
			SchoolID_.Value=SchoolID;
			cmd.Parameters.Add(SchoolID_);
			SqlParameter School_=new SqlParameter("@School",SqlDbType.NVarChar,50);
			School_.Value=School;
			cmd.Parameters.Add(School_);
			SqlParameter Subject_=new SqlParameter("@Subject",SqlDbType.NVarChar,50);
			Subject_.Value=Subject;
			cmd.Parameters.Add(Subject_);
			cmd.ExecuteNonQuery();
			conn.Close();
		}

		/// <summary>
		/// 在针对某个特地用户分配的专门用户，他的信息是仅对于他查看的
		/// </summary>
		public DataSet selectFroumBySchoolIdOrSchool(string SchoolID,string School)
		{
			// Both SchoolID and School are handed to sp_GetLeaveWordForChoice, and the procedure
			// decides how they filter the rows.
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			adp.SelectCommand=new SqlCommand("sp_GetLeaveWordForChoice",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter SchoolID_=new SqlParameter("@SchoolID",SqlDbType.NVarChar,50);
			SchoolID_.Value=SchoolID;
			adp.SelectCommand.Parameters.Add(SchoolID_);
			SqlParameter School_=new SqlParameter("@School",SqlDbType.NVarChar,50);
			School_.Value=School;
			adp.SelectCommand.Parameters.Add(School_);
			adp.Fill(ds);
			return ds;
		}

		/// <summary>
		/// 删除某ID的留言。
		/// </summary>
		public void DeleteFroumById(int id)
		{
			// Removes one message by id through sp_DelALeaveWord. No check is made here that the
			// id exists.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_DelALeaveWord";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			cmd.ExecuteNonQuery();
			conn.Close();
		}

		/// <summary>
		/// 查询某个ID的留言，用于修改某个留言
		/// </summary>
		public DataSet selectFroumById(int id)
		{
			// Fill places the first result set of sp_GetALeaveWord in Tables[0], where the caller
			// reads the message to edit.
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			adp.SelectCommand=new SqlCommand("sp_GetALeaveWord",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter ID=new SqlParameter("@ID",SqlDbType.Int);
			ID.Value=id;
			adp.SelectCommand.Parameters.Add(ID);
			adp.Fill(ds);
			return ds;
		}

		/// <summary>
		/// 修改某个ID的留言的内容。
		/// </summary>
		public void UpdateFronm(int id,string Content)
		{
			// Replaces the content of one message through sp_UpdateLeaveWord, with text beyond
			// 2000 characters cut by the parameter size.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_UpdateLeaveWord";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			SqlParameter Content_=new SqlParameter("@Content",SqlDbType.NVarChar,2000);
			Content_.Value=Content;
			cmd.Parameters.Add(Content_);
			cmd.ExecuteNonQuery();
			conn.Close();
		}
		
		/// <summary>
		/// 系统查询所有的留言。
		/// </summary>
		public DataSet selectFroum()
		{
			DataSet ds=new DataSet();
			SqlConnection conn=GLOBAL.DB.creatCon();
			// The procedure name is sent as plain command text, which SQL Server runs as a
			// parameterless call.
			SqlDataAdapter adp=new SqlDataAdapter("sp_GetAllLeaveWord",conn);
			adp.Fill(ds);
			return ds;
		}

		/// <summary>
		/// 针对学校登陆用户而查询它所填写的类型
		/// </summary>
		public DataSet selectFroumBySchoolOrSubject(string School,string Subject)
		{
			SqlConnection conn=GLOBAL.DB.creatCon();
			DataSet ds=new DataSet();
			SqlDataAdapter adp=new SqlDataAdapter();
			// Sends the school and subject of the logged-in school user to
			// sp_GetLeaveWordForSpecial, which does the filtering.
			adp.SelectCommand=new SqlCommand("sp_GetLeaveWordForSpecial",conn);
			adp.SelectCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter School_=new SqlParameter("@School",SqlDbType.NVarChar,50);
			School_.Value=School;
			adp.SelectCommand.Parameters.Add(School_);
			SqlParameter Subject_=new SqlParameter("@Subject",SqlDbType.NVarChar,50);
			Subject_.Value=Subject;
			adp.SelectCommand.Parameters.Add(Subject_);
			adp.Fill(ds);
			return ds;
		}

		/// <summary>
		/// 回复当前用户的留言
		/// </summary>
		public void UpdateFroumByAnswer(int id,string Answer)
		{
			// Only id and Answer are sent to sp_ReplyLeaveWord, so the message content is not
			// passed on this path. Answers longer than 2000 characters are cut.
			SqlConnection conn=GLOBAL.DB.creatCon();
			conn.Open();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=conn;
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="sp_ReplyLeaveWord";
			SqlParameter ID=new SqlParameter("@id",SqlDbType.Int);
			ID.Value=id;
			cmd.Parameters.Add(ID);
			SqlParameter Answer_=new SqlParameter("@Answer",SqlDbType.NVarChar,2000);
			Answer_.Value=Answer;
			cmd.Parameters.Add(Answer_);
			cmd.ExecuteNonQuery();
			conn.Close();
		}
	}
}
