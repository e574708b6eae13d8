/*
 * Manages fault subcategories that are created under a top-level category id. The call patterns
 * match bravenor_err_type: reads, renames and deletes go through SqlDataAdapter.Fill, and adds use
 * an explicitly opened connection closed in a finally block. Every method gets a fresh connection
 * from GLOBAL.DB.creatCon, and the class keeps no fields.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

namespace err.cc
{
    public class bravenor_err_type1
    {
        /// <summary>
        /// 中文说明
        ///     查询小类
        /// 参数说明
        ///     id：小类ID
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_err_type1ById(int id)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_GetSmallClass", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
            idParam.Value = id;
            // The single @id parameter is the only filter; which rows match is decided inside
            // sp_GetSmallClass.
            myCommand.SelectCommand.Parameters.Add(idParam);
            myCommand.Fill(ds);
            // Dispose does not clear the tables, so the returned DataSet still carries the rows
            // Fill loaded.
            ds.Dispose();
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     修改小类记录
        /// 参数说明
        ///     id：小类ID
        ///     NewType：小类名称
        /// </summary>
        public bool updateBravenor_err_type1(int id, string NewType)
        {
            bool Result = true;
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_UpdateSmallClass", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
            idParam.Value = id;
            myCommand.SelectCommand.Parameters.Add(idParam);
            SqlParameter NewTypeParam = new SqlParameter("@NewType", SqlDbType.NVarChar, 50);
            NewTypeParam.Value = NewType;
            myCommand.SelectCommand.Parameters.Add(NewTypeParam);
            SqlParameter ResultParam = new SqlParameter("@Result", SqlDbType.Bit);
            ResultParam.Value = Result;
            ResultParam.Direction = ParameterDirection.Output;
            // @Result is declared as output, so after Fill it holds whatever sp_UpdateSmallClass
            // assigned rather than the initial true.
            myCommand.SelectCommand.Parameters.Add(ResultParam);
            myCommand.Fill(ds);
            ds.Dispose();
            // A NULL @Result comes back as DBNull, and this cast then throws InvalidCastException
            // instead of returning false.
            Result = (bool)ResultParam.Value;
            if (Result == false)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 中文说明
        ///     删除小类
        /// 参数说明
        ///     id：小类ID
        /// </summary>
        public void deleteBravenor_err_type1(int id)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_DelSmallClass", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
            idParam.Value = id;
            myCommand.SelectCommand.Parameters.Add(idParam);
            // Any rows the delete procedure returns are discarded, so the caller cannot tell
            // whether a row was removed.
            myCommand.Fill(ds);
            ds.Clear();
        }
        /// <summary>
        /// 中文说明
        ///     增加报修小类信息
        /// 参数说明
        ///     BigClassID：大类ID
        ///     NewType：小类名称
        /// </summary>
        public void addBravenor_err_type1(int BigClassID, string NewType)
        {
            SqlConnection con = GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "sp_AddSmallClass";

            // The parent category comes only from this argument, and no check is made here that it
            // exists.
            SqlParameter BigClassIDParameter = new SqlParameter("@BigClassID", SqlDbType.Int);
            BigClassIDParameter.Value = BigClassID;
            command.Parameters.Add(BigClassIDParameter);

            // Names longer than 50 characters are cut to 50 before sp_AddSmallClass receives them,
            // the same width the rename method uses.
            SqlParameter NewTypeParameter = new SqlParameter("@NewType", SqlDbType.NVarChar, 50);
            NewTypeParameter.Value = NewType;
            command.Parameters.Add(NewTypeParameter);

            try
            {
                // If this call throws, the finally below still closes the connection.
                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
    }
}
