/*
 * Manages the list of top-level fault categories through four stored procedures: read all, rename,
 * delete and add. Reads, renames and deletes run through SqlDataAdapter.Fill, which opens and
 * closes the connection itself. Add opens the connection explicitly and closes it in a finally
 * block. Only the rename method reports an outcome, which it reads from a bit output parameter.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

namespace err.cc
{
    /// <summary>
    /// Data access for the top-level fault categories. The subcategory methods are in
    /// bravenor_err_type1.
    /// </summary>
    public class bravenor_err_type
    {
        /// <summary>
        /// 中文说明
        ///     查询报修类别
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_err_type()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // A command that is only a procedure name runs as a parameterless call, because
            // CommandType stays Text.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetBigClass", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     修改大类
        /// 参数说明
        ///     id：大类ID
        ///     NewType：新大类
        /// </summary>
        public bool updateBravenor_err_type(int id, string NewType)
        {
            bool Result = true;
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_UpdateBigClass", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
            idParam.Value = id;
            myCommand.SelectCommand.Parameters.Add(idParam);

            SqlParameter NewTypeParam = new SqlParameter("@NewType", SqlDbType.NVarChar, 50);
            NewTypeParam.Value = NewType;
            myCommand.SelectCommand.Parameters.Add(NewTypeParam);

            SqlParameter ResultParam = new SqlParameter("@Result", SqlDbType.Bit);
            ResultParam.Value = Result;
            // Because @Result is an output parameter, the value it holds after Fill is whatever
            // sp_UpdateBigClass assigned, not the true set above.
            ResultParam.Direction = ParameterDirection.Output;
            myCommand.SelectCommand.Parameters.Add(ResultParam);

            myCommand.Fill(ds);
            ds.Dispose();
            // Output values are filled in once Fill has read all results. If the procedure leaves
            // @Result NULL, Value is DBNull and this cast throws InvalidCastException.
            Result = (bool)ResultParam.Value;
            if (Result == false)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 中文说明
        ///     删除报修类别
        /// 参数说明
        ///     id：大类ID
        /// </summary>
        public void deleteBravenor_err_type(int id)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_DelBigClass", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
            idParam.Value = id;
            myCommand.SelectCommand.Parameters.Add(idParam);
            // Fill is used here only to run a procedure that changes data. Any rows it returns are
            // cleared at once, so the caller gets nothing back.
            myCommand.Fill(ds);
            ds.Clear();
        }
        /// <summary>
        /// 中文说明
        ///     增加报修类别
        /// 参数说明
        ///     NewType：大类名称
        /// </summary>
        public void addBravenor_err_type(string NewType)
        {
            // Opens the connection itself and relies on the finally below to close it, even when
            // sp_AddBigClass throws.
            SqlConnection con = GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "sp_AddBigClass";

            SqlParameter NewTypeParameter = new SqlParameter("@NewType", SqlDbType.NVarChar, 50);
            NewTypeParameter.Value = NewType;
            command.Parameters.Add(NewTypeParameter);

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
    }
}
