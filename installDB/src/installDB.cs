/*
 * Sets up a SQL Server database during setup. Install connects with the server, user and pwd
 * context parameters and creates the database named by dbname. It then writes install.bat in
 * targetdir, runs it hidden so osql loads db.sql into the new database, and deletes db.sql. Last,
 * it rewrites the conn entry in targetdir's Web.config to point at the new database. The order
 * matters: the script needs the database to exist, and the batch file must be written before it is
 * run.
 */
namespace installDB 
{

    using System;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Xml;
    using System.IO;
    using System.Text;
    using System.Data.SqlClient;
    using System.Diagnostics;

    /// <summary>
    ///    installDB 的安装类。
    /// </summary>
    [RunInstaller(true)]
    public class installDB : System.Configuration.Install.Installer
	{
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        public installDB()
        {
            // 该调用是 Designer 所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing ) 
        {
            // components stays null because InitializeComponent adds nothing, so only the base
            // disposal does work here.
            if( disposing && components != null ) 
                components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// Each call opens its own connection and switches it to dbname before executing. The
        /// finally block closes the connection even when the statement fails.
        /// </summary>
        private void ExecuteSql(string connString,string dbname,string sqlString)
        {
            SqlConnection conn = new SqlConnection(connString);
            SqlCommand cmd = new SqlCommand(sqlString,conn); 
            cmd.Connection.Open();
            cmd.Connection.ChangeDatabase(dbname);
            //execute the command
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {        
                cmd.Connection.Close();
            }
    
        }

        /// <summary>
        /// Brackets the name and doubles any closing bracket, so a dbname of a]b becomes [a]]b] and
        /// cannot end the identifier early.
        /// </summary>
        private static string QuoteSqlName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Quotes a value for a cmd line. Percent signs are doubled so cmd does not expand them as
        /// variables, and quotes are doubled. For example, 50%"x becomes "50%%""x".
        /// </summary>
        private static string QuoteBatchArg(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("%", "%%").Replace("\"", "\"\"") + "\"";
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install (stateSaver);
            try 
            {
                //连接master数据库，创建新的数据库
                string connString=string.Format("server={0};uid={1};pwd={2}",
                    base.Context.Parameters["server"],base.Context.Parameters["user"],
                    base.Context.Parameters["pwd"]);
                // The connection string names no database, so ExecuteSql switches to master to run
                // CREATE DATABASE.
                ExecuteSql(connString,"master","CREATE DATABASE " + QuoteSqlName(base.Context.Parameters["dbname"]));

                //创建批处理文件
                UpdateBatFile(base.Context.Parameters["targetdir"]+"install.bat",
                    base.Context.Parameters["server"],
                    base.Context.Parameters["user"],
                    base.Context.Parameters["pwd"],
                    base.Context.Parameters["dbname"],
                    base.Context.Parameters["targetdir"]+"db.sql");

                //运行批处理文件
                run(base.Context.Parameters["targetdir"] + "install.bat");

                //删除脚本文件
                FileInfo fncSql=new FileInfo(string.Format("{0}db.sql",base.Context.Parameters["targetdir"]));
                // db.sql can be removed here only because run waits for the batch file to finish.
                if(fncSql.Exists)fncSql.Delete();
                
            }
            catch(Exception err)
            {
                throw err ;
            }
            try {
                //更改配置文件
                FileInfo file = new FileInfo(base.Context.Parameters["targetdir"]+"\\Web.config");
                // If this check fails, the install stops after the database has already been
                // created and loaded.
                if(!file.Exists)
                    throw new InstallException("没有找到配置文件!");
                XmlDocument doc = new XmlDocument();
                doc.Load(file.FullName);
                bool bConn=false;
                XmlNode nodes = doc["configuration"]["appSettings"];
                
                bConn = false;
                // Every add element keyed conn has its value replaced, so duplicate entries all
                // get the same string. bConn records whether any entry matched.
                foreach (XmlNode node in nodes) {
                    if ((node.Name == "add")&&(node.Attributes.GetNamedItem("key").Value == "conn")) {
                        XmlNode valueAttr = node.Attributes.GetNamedItem("value");
                        valueAttr.Value = string.Format("Persist Security Info=False;Data Source={0};Initial Catalog={1};User ID={2};Password={3};Packet Size=4096;Pooling=true;Max Pool Size=100;Min Pool Size=1",
                            base.Context.Parameters["server"],base.Context.Parameters["dbname"],
                            base.Context.Parameters["user"],base.Context.Parameters["pwd"]);
                        bConn = true;
                    }
                }
                // Without a conn entry the install fails and Web.config is not saved.
                if(!bConn)
                    throw new InstallException("web.Config 文件没有包含conn连接字符串设置");
                doc.Save(file.FullName);

            }
            catch(Exception err)
            {
                throw err ;
            }
        }
        private void UpdateBatFile(string FileName,string ServerName,string UserID,string Password,string DBName,string ScriptPath)
        {
            StreamWriter sw = new StreamWriter(FileName,false,Encoding.Default,1024);
            // -S targets the server the database was created on, and -i runs db.sql against the new database.
            sw.WriteLine (string.Format("osql -U{0} -P{1} -S{4} -d{2} -i {3}",
                QuoteBatchArg(UserID),QuoteBatchArg(Password),QuoteBatchArg(DBName),QuoteBatchArg(ScriptPath),QuoteBatchArg(ServerName)));
            // %0 is the batch file's own path, so the file deletes itself after osql returns.
            sw.WriteLine ("del %0");
            sw.Flush();
            sw.Close();

        }

        private void run(string FileName)
        {
            Process pw = new Process();
            pw.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden ;
            pw.StartInfo.FileName = FileName ;
            pw.Start(); 
            // Waiting for exit keeps Install from deleting db.sql while osql may still be reading
            // it.
            pw.WaitForExit();
            pw.Close();
        }

        private void InitializeComponent()
        {
        }
    }
}
