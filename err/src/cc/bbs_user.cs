/*
 * Reads and writes forum user rows in the bbs_user table. Registration, profile updates, dorm
 * lookup and dorm change go through stored procedures, and their bit or string output parameter
 * becomes the return value. The other calls run parameterized text statements through a
 * SqlDataAdapter. Each method takes a fresh connection from DB.creatCon and shares no state with
 * the others. Methods that only call Fill never open the connection themselves, because Fill opens
 * a closed connection and closes it again when it is done.
 */
namespace err.cc
{
    using err.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class bbs_user
    {
        public bool addbbs_user(string name, string password, int sex, string email, string bravenor_truename, string bravenor_schoolid, string bravenor_schoolname, string bravenor_dorm, string bravenor_add1, string bravenor_add2)
        {
            bool result = false;
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_Register"
            };
            SqlParameter parameter = new SqlParameter("@name", SqlDbType.NVarChar, 50) {
                Value = name
            };
            command.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@password", SqlDbType.NVarChar, 45) {
                Value = password
            };
            command.Parameters.Add(parameter2);
            SqlParameter parameter3 = new SqlParameter("@sex", SqlDbType.Int) {
                Value = sex
            };
            command.Parameters.Add(parameter3);
            SqlParameter parameter4 = new SqlParameter("@email", SqlDbType.NVarChar, 50) {
                Value = email
            };
            command.Parameters.Add(parameter4);
            SqlParameter parameter5 = new SqlParameter("@bravenor_truename", SqlDbType.NVarChar, 50) {
                Value = bravenor_truename
            };
            command.Parameters.Add(parameter5);
            SqlParameter parameter6 = new SqlParameter("@bravenor_schoolid", SqlDbType.NVarChar, 50) {
                Value = bravenor_schoolid
            };
            command.Parameters.Add(parameter6);
            SqlParameter parameter7 = new SqlParameter("@bravenor_schoolname", SqlDbType.NVarChar, 50) {
                Value = bravenor_schoolname
            };
            command.Parameters.Add(parameter7);
            SqlParameter parameter8 = new SqlParameter("@bravenor_dorm", SqlDbType.NVarChar, 50) {
                Value = bravenor_dorm
            };
            command.Parameters.Add(parameter8);
            SqlParameter parameter9 = new SqlParameter("@bravenor_add1", SqlDbType.NVarChar, 50) {
                Value = bravenor_add1
            };
            command.Parameters.Add(parameter9);
            SqlParameter parameter10 = new SqlParameter("@bravenor_add2", SqlDbType.NVarChar, 50) {
                Value = bravenor_add2
            };
            command.Parameters.Add(parameter10);
            SqlParameter parameter11 = new SqlParameter("@Result", SqlDbType.Bit) {
                Value = result,
                Direction = ParameterDirection.Output
            };
            command.Parameters.Add(parameter11);
            try
            {
                command.ExecuteNonQuery();
                // The output is read inside the try, before the finally block closes the
                // connection. A NULL @Result would arrive as DBNull and make this cast throw.
                result = (bool) parameter11.Value;
                if (result)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Deletes users whose name matches exactly. The statement runs through Fill, which still
        /// executes a statement that returns no rows, so the DataSet stays empty. A null name
        /// becomes an empty string and so matches only rows with an empty name.
        /// </summary>
        public void deleteBbs_user(string name)
        {
            SqlConnection connection = DB.creatCon();
            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter("delete from bbs_user where name=@name", connection);
            adapter.SelectCommand.Parameters.AddWithValue("@name", name ?? "");
            adapter.Fill(dataSet);
        }

        public void InsertBbs_user(string name, string password, int sex, string email, string bravenor_truename, string bravenor_schoolid, string bravenor_schoolname, string bravenor_dorm, string bravenor_add1, string bravenor_add2)
        {
            SqlConnection selectConnection = DB.creatCon();
            DataSet dataSet = new DataSet();
            // Inserts a user row directly, without sp_Register and without any result flag, and
            // info is always written as an empty string. Each null string argument is stored as an
            // empty string, since a parameter added with a null value would count as not supplied.
            SqlDataAdapter adapter = new SqlDataAdapter("insert into bbs_user ([name],[password],sex,email,bravenor_truename,bravenor_schoolid,bravenor_schoolname,bravenor_dorm,bravenor_add1,bravenor_add2,info) values(@name,@password,@sex,@email,@bravenor_truename,@bravenor_schoolid,@bravenor_schoolname,@bravenor_dorm,@bravenor_add1,@bravenor_add2,@info)", selectConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@name", name ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@password", password ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@sex", sex);
            adapter.SelectCommand.Parameters.AddWithValue("@email", email ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_truename", bravenor_truename ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_dorm", bravenor_dorm ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_add1", bravenor_add1 ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_add2", bravenor_add2 ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@info", "");
            adapter.Fill(dataSet);
        }

        public DataSet selectBbs_user()
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            // Lists every user with a fixed set of columns. The CASE turns sex 1 into one label
            // and every other value, NULL included, into the other.
            new SqlDataAdapter("select name,bravenor_schoolname, sex=case sex when 1 then '女'else '男'end, bravenor_truename,lastip, lasttime, jointime, bravenor_schoolid,bravenor_dorm from bbs_user", selectConnection).Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Fetches one user's details through sp_GetUserInfo. With a parameter size of 12, a longer
        /// name is cut to its first 12 characters when sent.
        /// </summary>
        public DataSet selectBbs_userByname(string name)
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            SqlDataAdapter adapter = new SqlDataAdapter {
                SelectCommand = new SqlCommand("sp_GetUserInfo", selectConnection) { CommandType = CommandType.StoredProcedure }
            };
            SqlParameter parameter = new SqlParameter("@name", SqlDbType.NVarChar, 12) {
                Value = name
            };
            adapter.SelectCommand.Parameters.Add(parameter);
            adapter.Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Returns only the name column for users with the given school ID; a null ID is matched as
        /// an empty string.
        /// </summary>
        public DataSet selectBbs_userByBravenor_schoolid(string bravenor_schoolid)
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            SqlDataAdapter adapter = new SqlDataAdapter("select name from bbs_user where bravenor_schoolid=@bravenor_schoolid", selectConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_schoolid", bravenor_schoolid ?? "");
            adapter.Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Returns full rows whose name and password both equal the given strings exactly as
        /// passed. An empty table means no match, so the row count tells the caller whether the
        /// pair was found.
        /// </summary>
        public DataSet selectBbs_userBynamePassword(string UserName, string pwd)
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            SqlDataAdapter adapter = new SqlDataAdapter("select * from bbs_user where name=@name and password=@password", selectConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@name", UserName ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@password", pwd ?? "");
            adapter.Fill(dataSet);
            return dataSet;
        }

        public bool selectbbs_userByEmail(string Email)
        {
            bool result = true;
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            SqlDataAdapter adapter = new SqlDataAdapter {
                SelectCommand = new SqlCommand("sp_CheckEmail", selectConnection) { CommandType = CommandType.StoredProcedure }
            };
            SqlParameter parameter = new SqlParameter("@Email", SqlDbType.NVarChar, 50) {
                Value = Email
            };
            adapter.SelectCommand.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@Result", SqlDbType.Bit, 1) {
                Value = Email,
                Direction = ParameterDirection.Output
            };
            adapter.SelectCommand.Parameters.Add(parameter2);
            adapter.Fill(dataSet);
            result = (bool) parameter2.Value;
            // Both branches clear the DataSet and return the bit unchanged, so the result is
            // exactly the procedure's answer.
            if (!result)
            {
                dataSet.Clear();
                return false;
            }
            dataSet.Clear();
            return true;
        }

        public DataSet selectbbs_userByname(string name)
        {
            SqlConnection selectConnection = DB.creatCon();
            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter("select * from bbs_user where name=@name ", selectConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@name", name ?? "");
            adapter.Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Uses the same columns and sex mapping as selectBbs_user, limited to one school name; a
        /// null name is matched as an empty string.
        /// </summary>
        public DataSet selectView_bbs_user(string bravenor_schoolname)
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            SqlDataAdapter adapter = new SqlDataAdapter("select name,bravenor_schoolname, sex=case sex when 1 then '女'else '男'end, bravenor_truename,lastip, lasttime, jointime, bravenor_schoolid,bravenor_dorm from bbs_user where bravenor_schoolname=@bravenor_schoolname", selectConnection);
            adapter.SelectCommand.Parameters.AddWithValue("@bravenor_schoolname", bravenor_schoolname ?? "");
            adapter.Fill(dataSet);
            return dataSet;
        }

        public DataSet selectView_bbs_user1()
        {
            DataSet dataSet = new DataSet();
            SqlConnection selectConnection = DB.creatCon();
            // The adapter's command type defaults to Text, so the procedure name is sent as a
            // batch. SQL Server runs a procedure named as the first statement of a batch without
            // EXEC.
            new SqlDataAdapter("sp_selectview_bbs_user", selectConnection).Fill(dataSet);
            return dataSet;
        }

        public bool UpdateBbs_user(string name, string bravenor_truename, string bravenor_schoolid, string bravenor_schoolname, string bravenor_dorm, string bravenor_add1, string bravenor_add2)
        {
            bool result = false;
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_UpdatePersonDetail"
            };
            SqlParameter parameter = new SqlParameter("@name", SqlDbType.NVarChar, 12) {
                Value = name
            };
            command.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@bravenor_truename", SqlDbType.NVarChar, 50) {
                Value = bravenor_truename
            };
            command.Parameters.Add(parameter2);
            SqlParameter parameter3 = new SqlParameter("@bravenor_schoolid", SqlDbType.NVarChar, 50) {
                Value = bravenor_schoolid
            };
            command.Parameters.Add(parameter3);
            SqlParameter parameter4 = new SqlParameter("@bravenor_schoolname", SqlDbType.NVarChar, 50) {
                Value = bravenor_schoolname
            };
            command.Parameters.Add(parameter4);
            SqlParameter parameter5 = new SqlParameter("@bravenor_dorm", SqlDbType.NVarChar, 50) {
                Value = bravenor_dorm
            };
            command.Parameters.Add(parameter5);
            SqlParameter parameter6 = new SqlParameter("@bravenor_add1", SqlDbType.NVarChar, 50) {
                Value = bravenor_add1
            };
            command.Parameters.Add(parameter6);
            SqlParameter parameter7 = new SqlParameter("@bravenor_add2", SqlDbType.NVarChar, 50) {
                Value = bravenor_add2
            };
            command.Parameters.Add(parameter7);
            SqlParameter parameter8 = new SqlParameter("@Result", SqlDbType.Bit) {
                Value = result,
                Direction = ParameterDirection.Output
            };
            command.Parameters.Add(parameter8);
            try
            {
                command.ExecuteNonQuery();
                result = (bool) parameter8.Value;
                if (result)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Overwrites the password of the named user. It runs as an update through Fill, so it
        /// returns nothing and gives no sign of how many rows changed. A null name or password
        /// becomes an empty string.
        /// </summary>
        public void UpdateBbs_userByPwd(string name, string UserPwd)
        {
            SqlConnection connection = DB.creatCon();
            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter("update bbs_user set password=@password where name=@name", connection);
            adapter.SelectCommand.Parameters.AddWithValue("@password", UserPwd ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@name", name ?? "");
            adapter.Fill(dataSet);
        }

        /// <summary>
        /// Reads the user's dorm from sp_GetDorm's output parameter and returns it; this method
        /// changes no data. It returns an empty string when no dorm comes back.
        /// </summary>
        public string UpdateBbs_userByName(string name)
        {
            string dorm = "";
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_GetDorm"
            };
            SqlParameter parameter = new SqlParameter("@name", SqlDbType.NVarChar, 12) {
                Value = name
            };
            command.Parameters.Add(parameter);
            // String output parameters need a size, and 50 is the longest dorm text that can come
            // back.
            SqlParameter parameter2 = new SqlParameter("@bravenor_dorm", SqlDbType.NVarChar, 50) {
                Value = dorm,
                Direction = ParameterDirection.Output
            };
            command.Parameters.Add(parameter2);
            try
            {
                command.ExecuteNonQuery();
                try
                {
                    // When the procedure leaves the dorm NULL, Value is DBNull and the cast
                    // throws; the catch turns that into an empty string. A failure of the call
                    // itself is outside this inner try and still reaches the caller.
                    dorm = (string) parameter2.Value;
                }
                catch (Exception exception)
                {
                    exception.GetBaseException();
                    return "";
                }
                return dorm;
            }
            finally
            {
                connection.Close();
            }
        }

        public bool UpdateBbs_userByBravenor_dorm(string UserName, string Pwd, string NewDorm)
        {
            bool result = false;
            SqlConnection connection = DB.creatCon();
            connection.Open();
            SqlCommand command = new SqlCommand {
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandText = "sp_ChangeDorm"
            };
            SqlParameter parameter = new SqlParameter("@UserName", SqlDbType.NVarChar, 100) {
                Value = UserName
            };
            command.Parameters.Add(parameter);
            SqlParameter parameter2 = new SqlParameter("@Pwd", SqlDbType.NVarChar, 50) {
                Value = Pwd
            };
            command.Parameters.Add(parameter2);
            SqlParameter parameter3 = new SqlParameter("@NewDorm", SqlDbType.NVarChar, 50) {
                Value = NewDorm
            };
            command.Parameters.Add(parameter3);
            SqlParameter parameter4 = new SqlParameter("@Result", SqlDbType.Bit) {
                Value = result,
                Direction = ParameterDirection.Output
            };
            command.Parameters.Add(parameter4);
            try
            {
                command.ExecuteNonQuery();
                // The bit is read before the finally block closes the connection; the branches
                // below just return it.
                result = (bool) parameter4.Value;
            }
            finally
            {
                connection.Close();
            }
            if (result)
            {
                return true;
            }
            return false;
        }
    }
}
