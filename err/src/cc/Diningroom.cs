/*
 * Wraps database calls for dining-room records. Adding and editing go through stored procedures
 * that report success in a bit output parameter. Listing runs a search procedure into a DataSet,
 * and deleting runs a text statement keyed by a numeric ID. Each method opens its own connection
 * from DB.creatCon and closes it in a finally block, so the calls share no connection state and
 * can be made in any order.
 */
namespace err.cc
{
    using err.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class Diningroom
    {
        public bool sp_AddDiningroom(string Name, string Deatail, int Flag, string LinkMan, string Phone, string QQ, string Email, string Job, string Mobile, bool Result)
        {
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_AddDiningroom"
            };
            SqlParameter parameter = new SqlParameter("@Name", SqlDbType.NVarChar, 200) {
                Value = Name
            };
            command.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@Deatail", SqlDbType.NText) {
                Value = Deatail
            };
            command.Parameters.Add(parameter2);
            SqlParameter parameter3 = new SqlParameter("@Flag", SqlDbType.NVarChar, 50) {
                Value = Flag
            };
            command.Parameters.Add(parameter3);
            SqlParameter parameter4 = new SqlParameter("@LinkMan", SqlDbType.NVarChar, 50) {
                Value = LinkMan
            };
            command.Parameters.Add(parameter4);
            SqlParameter parameter5 = new SqlParameter("@Phone", SqlDbType.NVarChar, 50) {
                Value = Phone
            };
            command.Parameters.Add(parameter5);
            SqlParameter parameter6 = new SqlParameter("@QQ", SqlDbType.Char, 20) {
                Value = QQ
            };
            command.Parameters.Add(parameter6);
            SqlParameter parameter7 = new SqlParameter("@Email", SqlDbType.NVarChar, 100) {
                Value = Email
            };
            command.Parameters.Add(parameter7);
            SqlParameter parameter8 = new SqlParameter("@Job", SqlDbType.NVarChar, 50) {
                Value = Job
            };
            command.Parameters.Add(parameter8);
            SqlParameter parameter9 = new SqlParameter("@Mobile", SqlDbType.NVarChar, 13) {
                Value = Mobile
            };
            command.Parameters.Add(parameter9);
            SqlParameter parameter10 = new SqlParameter("@Result", SqlDbType.Bit) {
                Direction = ParameterDirection.Output,
                Value = Result
            };
            command.Parameters.Add(parameter10);
            // Only the execution sits in the try, so the connection is closed even when the
            // procedure raises an error; the exception still reaches the caller.
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
            // Output parameter values stay readable after the connection is closed. If the
            // procedure leaves @Result NULL, Value holds DBNull and this cast throws
            // InvalidCastException.
            bool result = (bool) parameter10.Value;
            command.Dispose();
            connection.Close();
            return result;
        }

        /// <summary>
        /// Works like sp_AddDiningroom but runs sp_EditDinigroom for an existing row picked by ID,
        /// and there is no Flag to pass.
        /// </summary>
        public bool sp_EditDinigroom(string ID, string Name, string Deatail, string LinkMan, string Phone, string QQ, string Email, string Job, string Mobile, bool Result)
        {
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_EditDinigroom"
            };
            // Parameter building sits inside the try here because the ID conversion can throw, and
            // the finally block must still close the connection opened above.
            try
            {
                SqlParameter parameter = new SqlParameter("@ID", SqlDbType.BigInt) {
                    Value = Convert.ToInt64(ID)
                };
                command.Parameters.Add(parameter);
                SqlParameter parameter2 = new SqlParameter("@Name", SqlDbType.NVarChar, 200) {
                    Value = Name
                };
                command.Parameters.Add(parameter2);
                SqlParameter parameter3 = new SqlParameter("@Deatail", SqlDbType.NText) {
                    Value = Deatail
                };
                command.Parameters.Add(parameter3);
                SqlParameter parameter4 = new SqlParameter("@LinkMan", SqlDbType.NVarChar, 50) {
                    Value = LinkMan
                };
                command.Parameters.Add(parameter4);
                SqlParameter parameter5 = new SqlParameter("@Phone", SqlDbType.NVarChar, 50) {
                    Value = Phone
                };
                command.Parameters.Add(parameter5);
                SqlParameter parameter6 = new SqlParameter("@QQ", SqlDbType.Char, 20) {
                    Value = QQ
                };
                command.Parameters.Add(parameter6);
                SqlParameter parameter7 = new SqlParameter("@Email", SqlDbType.NVarChar, 100) {
                    Value = Email
                };
                command.Parameters.Add(parameter7);
                SqlParameter parameter8 = new SqlParameter("@Job", SqlDbType.NVarChar, 50) {
                    Value = Job
                };
                command.Parameters.Add(parameter8);
                SqlParameter parameter9 = new SqlParameter("@Mobile", SqlDbType.NVarChar, 13) {
                    Value = Mobile
                };
                command.Parameters.Add(parameter9);
                SqlParameter parameter10 = new SqlParameter("@Result", SqlDbType.Bit) {
                    Direction = ParameterDirection.Output,
                    Value = Result
                };
                command.Parameters.Add(parameter10);
                command.ExecuteNonQuery();
                bool result = (bool) parameter10.Value;
                command.Dispose();
                return result;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Searches through sp_GetCompany by keyword and flag and returns whatever result sets the
        /// procedure produces, one DataTable per set.
        /// </summary>
        public DataSet sp_GetCompany(string KeyWord, int Flag)
        {
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_GetCompany"
            };
            SqlParameter parameter = new SqlParameter("@KeyWord", SqlDbType.NVarChar, 500) {
                Value = KeyWord
            };
            command.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@Flag", SqlDbType.Int) {
                Value = Flag
            };
            command.Parameters.Add(parameter2);
            SqlDataAdapter adapter = new SqlDataAdapter();
            DataSet dataSet = new DataSet();
            adapter.SelectCommand = command;
            try
            {
                // The connection is already open, so Fill leaves it open afterwards. The finally
                // block is what closes it, even when Fill throws.
                adapter.Fill(dataSet);
            }
            finally
            {
                connection.Close();
            }
            return dataSet;
        }

        /// <summary>
        /// Deletes the Bravenor_Diningroom row whose ID matches the given number.
        /// </summary>
        public void sp_DelCompany(string ID)
        {
            SqlConnection connection = DB.creatCon();
            connection.Open();
            try
            {
                // The string ID is parsed to a long before it is placed in the statement text, so
                // only the number's digits reach the SQL: "15" yields where ID='15'. A non-numeric
                // ID throws before anything runs. No CommandType is set, so the text runs as a
                // plain statement.
                new SqlCommand { Connection = connection, CommandText = "delete from Bravenor_Diningroom where ID='" + Convert.ToInt64(ID) + "'" }.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
