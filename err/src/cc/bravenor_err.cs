/*
 * Reads and writes repair requests through stored procedures and a few plain SQL queries, with one
 * method per operation and no shared state between calls. Each method gets a new connection from
 * GLOBAL.DB.creatCon. The add, update and delete methods open that connection themselves, run one
 * procedure with ExecuteNonQuery and close it in a finally block. The read methods leave the
 * connection to SqlDataAdapter.Fill, which opens it if it is closed and closes it again
 * afterwards. They return a DataSet with one table per result set. Write methods take the record
 * id as a string and parse it to a 64-bit key, while the by-id read takes an int.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

namespace err.cc
{
    public class bravenor_err
    {
        /// <summary>
        /// 中文说明
        ///     增加报修记录
        /// 参数说明
        ///     name:学号
        ///     truename:姓名
        ///     dorm:手机号
        ///     err:故障描述 
        ///     other:照片
        ///     booking:预约时间
        /// </summary>
        public void addBravenor_err(string name, string truename, string dorm, string err, string other, string booking,int Donly,string Title)
        {
            // The record is created by Sp_AddAErr and the method returns nothing, so the caller
            // gets no new id back and learns of a failure only through an exception.
            SqlConnection con = global::err.GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "Sp_AddAErr";

            // A null argument leaves Value as null, which ADO.NET does not send, so the procedure
            // uses its own default or fails for a missing parameter; pass DBNull.Value to store
            // NULL. A string longer than the declared size, 50 here, is cut to that size when it
            // is sent.
            SqlParameter nameParameter = new SqlParameter("@name", SqlDbType.NVarChar, 50);
            nameParameter.Value = name;
            command.Parameters.Add(nameParameter);

            SqlParameter truenameParameter = new SqlParameter("@truename", SqlDbType.NVarChar, 50);
            truenameParameter.Value = truename;
            command.Parameters.Add(truenameParameter);


            SqlParameter dormParameter = new SqlParameter("@dorm", SqlDbType.NVarChar, 50);
            dormParameter.Value = dorm;
            command.Parameters.Add(dormParameter);

            SqlParameter errParameter = new SqlParameter("@err", SqlDbType.NVarChar, 500);
            errParameter.Value = err;
            command.Parameters.Add(errParameter);

            // NText is declared without a size, so this value is sent whole however long it is.
            SqlParameter otherParameter = new SqlParameter("@other", SqlDbType.NText);
            otherParameter.Value = other;
            command.Parameters.Add(otherParameter);

            // The time stamp comes from the web server's local clock, not the database server's,
            // and the caller cannot supply it.
            SqlParameter addtimeParameter = new SqlParameter("@addtime", SqlDbType.DateTime);
            addtimeParameter.Value = DateTime.Now;
            command.Parameters.Add(addtimeParameter);

            SqlParameter bookingParameter = new SqlParameter("@booking", SqlDbType.NVarChar, 50);
            bookingParameter.Value = booking;
            command.Parameters.Add(bookingParameter);


            // Donly goes as a 32-bit Int here, the same type selectBravenor_errClassification uses
            // for its @Donly.
            SqlParameter DonlyParameter = new SqlParameter("@Donly", SqlDbType.Int);
            DonlyParameter.Value = Donly;
            command.Parameters.Add(DonlyParameter);

            // Title may be up to 150 characters, wider than the other text fields, and longer
            // values are cut to 150.
            SqlParameter TitleParameter = new SqlParameter("@Title", SqlDbType.NVarChar,150);
            TitleParameter.Value = Title;
            command.Parameters.Add(TitleParameter);

            try
            {
                // A failure in the procedure throws here; the finally below still closes the connection.
                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// 中文说明
        ///     修改修瞎记录
        /// 参数说明
        ///     id:记录ID
        ///     err:报修内容
        ///     other:照片
        ///     booking:预约时间
        /// </summary>
        public void updateBravenor_err(string id, string err, string other, string booking, string Title)
        {
            // Only err, other, booking and Title are sent with the id, so name, truename, dorm,
            // addtime and Donly are not changed by this call.
            SqlConnection con = global::err.GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "sp_UpdateARecodDetail";

            try
            {
                SqlParameter idParameter = new SqlParameter("@id", SqlDbType.BigInt);
                // Convert.ToInt64 parses the string id: "42" gives 42, null gives 0, and "abc" or
                // "4.2" throws FormatException. Because the parse runs inside try, the finally
                // still closes the connection when it throws.
                idParameter.Value = Convert.ToInt64(id);
                command.Parameters.Add(idParameter);

                SqlParameter errParameter = new SqlParameter("@err", SqlDbType.NVarChar, 500);
                errParameter.Value = err;
                command.Parameters.Add(errParameter);

                SqlParameter otherParameter = new SqlParameter("@other", SqlDbType.NText);
                otherParameter.Value = other;
                command.Parameters.Add(otherParameter);

                SqlParameter bookingParameter = new SqlParameter("@booking", SqlDbType.NVarChar, 50);
                bookingParameter.Value = booking;
                command.Parameters.Add(bookingParameter);

                SqlParameter TitleParameter = new SqlParameter("@Title", SqlDbType.NVarChar,150);
                TitleParameter.Value = Title;
                command.Parameters.Add(TitleParameter);

                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// 中文说明
        ///     删除报修记录
        /// 参数说明
        ///     ID:记录ID
        /// </summary>
        public void deletejays_err(string id)
        {
            // Deletes by the same string-to-BigInt id parse as updateBravenor_err. The
            // affected-row count from ExecuteNonQuery is discarded, so a missing id is reported
            // only if sp_DelRecord raises an error.
            SqlConnection con = GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "sp_DelRecord";

            try
            {
                SqlParameter idParameter = new SqlParameter("@ID", SqlDbType.BigInt);
                idParameter.Value = Convert.ToInt64(id);
                command.Parameters.Add(idParameter);

                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// 中文说明
        ///     显示所有报修记录
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_err1(int MasterID, string Choice, string Key)
        {
            // The connection is never opened here; Fill opens it, reads the rows and closes it
            // again.
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // This is the same procedure as selectBravenor_errClassification, but here the first
            // parameter is sent as @MasterID instead of @Donly.
            myCommand.SelectCommand = new SqlCommand("sp_GetAllRecord", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter MasterIDParam = new SqlParameter("@MasterID", SqlDbType.Int);
            MasterIDParam.Value = MasterID;
            myCommand.SelectCommand.Parameters.Add(MasterIDParam);

            SqlParameter ChoiceParam = new SqlParameter("@Choice", SqlDbType.NVarChar, 30);
            ChoiceParam.Value = Choice;
            myCommand.SelectCommand.Parameters.Add(ChoiceParam);

            // Longer values are cut before they reach the procedure: Key to 20 characters and
            // Choice to 30.
            SqlParameter KeyParam = new SqlParameter("@Key", SqlDbType.NVarChar, 20);
            KeyParam.Value = Key;
            myCommand.SelectCommand.Parameters.Add(KeyParam);

            myCommand.Fill(ds);
            // Disposing a DataSet does not remove its tables, so the returned ds still holds the
            // filled rows.
            ds.Dispose();
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     显示所有报修记录
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_err()
        {
            // This is the only list read that runs a plain SQL query instead of a stored
            // procedure, and it takes no parameters.
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // The query returns every request, newest first. FeedBack holds the latest row from
            // Bravenor_Comment for the request, as reply text with the user name and time. It falls
            // back to an empty string when there is no comment, so the column is never NULL. The
            // time is cast to char, so it comes back as fixed-width padded text.
            SqlDataAdapter myCommand = new SqlDataAdapter("select id,name,Title,ISNULL((select top 1 ('<BR> 最新回复：'+Username+'| '+cast(AddTime as char)) from Bravenor_Comment where Err_ID=bravenor_err.id order by AddTime desc),'') as FeedBack,key2,key3,addtime from bravenor_err ORDER BY addtime DESC", myConnection);
            // The single table has the columns id, name, Title, FeedBack, key2, key3 and addtime.
            // FeedBack already starts with a <BR> tag, so a page that writes it raw shows the
            // reply on its own line.
            myCommand.Fill(ds);
            return ds;

        }
        /// <summary>
        /// 中文说明
        ///     查看报修记录
        /// 参数说明
        ///     id：报修记录ID
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errById(int id)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Unlike the write methods, the id is an int bound as SqlDbType.Int. select * returns
            // every column, and an id that matches nothing gives a table with zero rows rather
            // than an error.
            SqlDataAdapter myCommand = new SqlDataAdapter("select * from bravenor_err where id=@id", myConnection);
            myCommand.SelectCommand.Parameters.Add("@id", SqlDbType.Int).Value = id;
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     显示所有已经回复的报修记录
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByK3()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // CommandType is left as Text; a batch that is only a procedure name runs that
            // procedure with no parameters.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetAllReplyRecord", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     通用投票结果
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectJayserrByKey3()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Same parameterless text-batch call as selectBravenor_errByK3, but to a different
            // procedure.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_selectBravenor_errByK3", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     显示所有已经投票的报修记录
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByK1()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Same parameterless pattern; which rows count as rated is decided inside
            // sp_GetAllMindedRecord.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetAllMindedRecord", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     显示所有没有评价的报修记录
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByK12()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Same parameterless pattern, calling sp_GetAllNotMindRecord.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetAllNotMindRecord", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     修改维修结果
        /// 参数说明
        ///     id：报修记录ID
        ///     err：报修原因
        ///     other：报修照片
        ///     answer：回复内容
        ///     key2：是否回复（0为未回复，1为已经回复）
        ///     key3：是否评价（0为未评价，1为已经评价）
        /// </summary>
        public void updateBravenor_err2(string id, string err, string other, string answer, int key2, int key3)
        {

            // Unlike updateBravenor_err, this call overwrites err, other, answer and both flags
            // through sp_UpdateBravenor_err, and leaves booking and Title unchanged.
            SqlConnection con = global::err.GLOBAL.DB.creatCon();
            con.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = con;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "sp_UpdateBravenor_err";

            try
            {
                SqlParameter idParameter = new SqlParameter("@id", SqlDbType.BigInt);
                // The same string-to-BigInt parse as updateBravenor_err: null gives 0 and
                // non-numeric text throws inside try.
                idParameter.Value = Convert.ToInt64(id);
                command.Parameters.Add(idParameter);

                SqlParameter errParameter = new SqlParameter("@err", SqlDbType.NVarChar, 500);
                errParameter.Value = err;
                command.Parameters.Add(errParameter);

                SqlParameter otherParameter = new SqlParameter("@other", SqlDbType.NText);
                otherParameter.Value = other;
                command.Parameters.Add(otherParameter);

                SqlParameter answerParameter = new SqlParameter("@answer", SqlDbType.NText);
                answerParameter.Value = answer;
                command.Parameters.Add(answerParameter);

                // key2 and key3 go into Bit parameters, so 0 becomes false and any nonzero int
                // becomes true: 2 is stored as 1, not rejected.
                SqlParameter key2Parameter = new SqlParameter("@key2", SqlDbType.Bit);
                key2Parameter.Value = key2;
                command.Parameters.Add(key2Parameter);

                SqlParameter key3Parameter = new SqlParameter("@key3", SqlDbType.Bit);
                key3Parameter.Value = key3;
                command.Parameters.Add(key3Parameter);

                command.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// 中文说明
        ///     查询所有包含QueryStr的报修记录
        /// 参数说明
        ///     QueryStr：查询关键字
        /// </summary>
        public DataSet selectBravenor_errByLike(string QueryStr)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // The keyword is passed as it is, up to 200 characters; any wildcard matching happens
            // inside sp_GetRecordForChoice, not here.
            myCommand.SelectCommand = new SqlCommand("sp_GetRecordForChoice", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter QueryStrParam = new SqlParameter("@QueryStr", SqlDbType.NVarChar, 200);
            QueryStrParam.Value = QueryStr;
            myCommand.SelectCommand.Parameters.Add(QueryStrParam);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     选择指定区域
        /// 参数说明
        ///     Donly：区域
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByDonly(int Donly)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_GetArea", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            // The int area id is widened into a BigInt parameter here, while addBravenor_err and
            // selectBravenor_errClassification send @Donly as Int.
            SqlParameter DonlyParam = new SqlParameter("@Donly", SqlDbType.BigInt);
            DonlyParam.Value = Donly;
            myCommand.SelectCommand.Parameters.Add(DonlyParam);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     根据所属区域显示所有报修记录
        /// 参数说明
        ///     Donly：区域
        ///     Choice：条目
        ///     Key：关键字
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errClassification(int Donly, string Choice, string Key)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // This is the same procedure as selectBravenor_err1, so which records come back depends on
            // how the procedure handles @Donly together with @Choice and @Key.
            myCommand.SelectCommand = new SqlCommand("sp_GetAllRecord", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter DonlyParam = new SqlParameter("@Donly", SqlDbType.Int);
            DonlyParam.Value = Donly;
            myCommand.SelectCommand.Parameters.Add(DonlyParam);

            SqlParameter ChoiceParam = new SqlParameter("@Choice", SqlDbType.NVarChar, 30);
            ChoiceParam.Value = Choice;
            myCommand.SelectCommand.Parameters.Add(ChoiceParam);

            // As in selectBravenor_err1, Key is cut to 20 characters and Choice to 30 before
            // sending.
            SqlParameter KeyParam = new SqlParameter("@Key", SqlDbType.NVarChar, 20);
            KeyParam.Value = Key;
            myCommand.SelectCommand.Parameters.Add(KeyParam);

            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     查看所有个人的报修记录（管理员）
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByForAdmin()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Parameterless procedure call run as a text batch, the same way as the other
            // no-argument reads.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetAllRecordForAdmin", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     对所设定的条目进行排序查询
        /// 参数说明
        ///     Choice：对哪一个条目进行排序
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByAdminOrder(string Choice)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // Only the sort choice comes from the caller; the procedure receives the same @Choice
            // and @Key names as sp_GetAllRecord, with no area id.
            myCommand.SelectCommand = new SqlCommand("sp_GetAllRecordForAdminOrder ", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter ChoiceParam = new SqlParameter("@Choice", SqlDbType.NVarChar, 30);
            ChoiceParam.Value = Choice;
            myCommand.SelectCommand.Parameters.Add(ChoiceParam);
            SqlParameter KeyParam = new SqlParameter("@Key", SqlDbType.NVarChar, 20);
            // @Key is not a caller argument but a fixed literal, so every call asks the procedure
            // for the same key and varies only Choice.
            KeyParam.Value = "所有报修";
            myCommand.SelectCommand.Parameters.Add(KeyParam);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     在“人员维修统计表”中显示女生宿舍信息
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectView_print()
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            // Parameterless procedure call with the same text-batch pattern.
            SqlDataAdapter myCommand = new SqlDataAdapter("sp_GetAllPrintRecord", myConnection);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// Passes QueryStr, cut to 30 characters, as the only parameter of sp_GetRecordForDorm and
        /// returns whatever rows that procedure selects.
        /// </summary>
        public DataSet selectView_printByQueryStr(string QueryStr)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            myCommand.SelectCommand = new SqlCommand("sp_GetRecordForDorm ", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter QueryStrParam = new SqlParameter("@QueryStr", SqlDbType.NVarChar, 30);
            QueryStrParam.Value = QueryStr;
            myCommand.SelectCommand.Parameters.Add(QueryStrParam);
            myCommand.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 中文说明
        ///     个人维修历史
        /// 参数说明
        ///     name：学号
        /// 返回值说明
        ///     DataSet
        /// </summary>
        public DataSet selectBravenor_errByName(string name)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // name is sent as NVarChar(50), the same width addBravenor_err uses to store it, so
            // any stored value fits.
            myCommand.SelectCommand = new SqlCommand("sp_selectjays_errByName ", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter nameParam = new SqlParameter("@name", SqlDbType.NVarChar, 50);
            nameParam.Value = name;
            myCommand.SelectCommand.Parameters.Add(nameParam);
            myCommand.Fill(ds);
            return ds;

        }
        /// <summary>
        /// 中文说明
        ///     中文说明
        ///         在“人员维修统计表”中显示个人报修记录
        ///     参数说明
        ///         name：学号
        ///     返回值说明
        ///         DataSet
        /// </summary>
        public DataSet selectViewPintByName(string name)
        {
            SqlConnection myConnection = GLOBAL.DB.creatCon();
            DataSet ds = new DataSet();
            SqlDataAdapter myCommand = new SqlDataAdapter();
            // Same single @name parameter as selectBravenor_errByName, but the rows come from
            // sp_selectViewPint.
            myCommand.SelectCommand = new SqlCommand("sp_selectViewPint ", myConnection);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter nameParam = new SqlParameter("@name", SqlDbType.NVarChar, 50);
            nameParam.Value = name;
            myCommand.SelectCommand.Parameters.Add(nameParam);
            myCommand.Fill(ds);
            return ds;

        }
    }
}
