/*
 * Wraps SQL Server administration and data access for a WinForms client: attaching, detaching,
 * backing up, restoring and dropping databases, scripting schemas through SQLDMO, running
 * statements and queries through SqlClient, ADODB or a LINQ DataContext, and keeping ComboBox and
 * TextBox contents in step with table rows. Many methods build an integrated-security connection
 * string from a server name plus master or a named database, use a fresh connection per call, and
 * report failures with a MessageBox while returning false, 0 or null rather than throwing. The
 * restore methods ask the SQLDMO existence check first and let the user confirm an overwrite
 * before REPLACE is added. The ComboBox helpers chain a write through ExecuteOneSQLString with
 * FieldFillComboBox to reload the list. Identifiers in DDL go through QuoteIdentifier, and values
 * placed in string literals have single quotes doubled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using ADODB;
using SQLDMO;
using System.IO;
using System.Collections;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Torvaza
{
    #region TorvazaDataBaseApplication 类
    /// <summary>
    /// SQLServer2022 - 数据库应用程序类
    /// </summary>
    public class TorvazaDataBaseApplication
    {
         /// <summary>
         /// 附加数据库文件到服务器上
         /// </summary>
         /// <param name="dbFileAllPath">数据库文件全路径</param>
         /// <param name="serverNameOrIP">服务器名称或IP地址</param>
        /// <param name="dbName">指定数据库名称</param>
        /// <returns>true：成功； false：失败</returns>
        public bool AttachDBFile(string dbFileAllPath, string serverNameOrIP,string dbName)
        {
            bool b;
            SqlCommand comm;
            string dbBuildSQL;

            // The check is case-sensitive and needs ".mdf" after the first character:
            // "C:\data\shop.mdf" passes, "C:\data\shop.MDF" gives -1 and is rejected with a
            // message and false.
            if (dbFileAllPath.IndexOf(".mdf") <= 0)
            {
                MessageBox.Show("请选择扩展名为.mdf的数据库文件");
                b = false;
                return b;
            }

            // Only the empty string is replaced with ".", the local default instance; a null
            // server name is not substituted here.
            if (serverNameOrIP == "")
            {
                serverNameOrIP = ".";
            }

            try
            {
                // Attaching is done from master with Windows authentication, so the current
                // Windows account must have the rights to attach.
                SqlConnection conn = new SqlConnection(@"Data Source=" + serverNameOrIP + ";Initial catalog=master;Integrated Security=True;");
                conn.Open();

                // The log file path is derived from the data path by replacing ".mdf" with
                // "_log.ldf", so "C:\d\shop.mdf" expects "C:\d\shop_log.ldf" beside it. The db_id
                // guard skips sp_attach_db when a database of that name already exists, in which
                // case the method still reaches the success message. Quotes are doubled so names
                // and paths can sit inside the SQL literals.
                dbBuildSQL = "if db_id('" + dbName.Replace("'", "''") + "') is null exec sp_attach_db '" + dbName.Replace("'", "''") + "','" + dbFileAllPath.Replace("'", "''") + "','" + dbFileAllPath.Replace(".mdf", "_log.ldf").Replace("'", "''") + "'";
                comm = new SqlCommand(dbBuildSQL, conn);
                comm.ExecuteNonQuery();
                // The attached database's diagram table, where it has one, is marked as a tools table.
                comm = new SqlCommand("use " + QuoteIdentifier(dbName) + " if object_id(N'sysdiagrams') is not null exec sp_updateextendedproperty @name=N'microsoft_database_tools_support',@value=1,@level0type=N'SCHEMA',@level0name=N'dbo',@level1type=N'TABLE',@level1name=N'sysdiagrams'", conn);
                comm.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception e)
            {
                // Any failure in opening, attaching or the property update lands here; the full
                // exception text is shown and false is returned.
                MessageBox.Show("错误：" + e.ToString());
                b = false;
                return b;
            }
            // Shown only after both commands finish without an exception.
            MessageBox.Show("数据库附加成功，此功能仅对SQLServer2022免验证形式有效");

            b = true;
            return b;
        } //附加数据库
        /// <summary>
        /// 附加数据库的mdf和ldf文件到服务器上
        /// </summary>
         /// <param name="服务器名">输入服务器名</param>
         /// <param name="系统数据库名">例如"master"等</param>
        /// <param name="数据库名">输入附加后的数据库名称</param>
        /// <param name="mdf文件路径">MDF文件的全路径，含文件名和扩展名</param>
        /// <param name="ldf文件路径">LDF文件的全路径，含文件名和扩展名</param>
        /// <returns>请判断：1、响应结果，0表示失败或不成功</returns>
        public static int 附加数据库(string 服务器名, string 系统数据库名, string 数据库名, string mdf文件路径, string ldf文件路径)
        {
            // The caller picks the catalog to connect to (for example "master") and supplies both
            // file paths; nothing is derived from the data file name here.
            string myConn1 = @"Data Source={0};Initial Catalog={1};Integrated Security=True";
            myConn1 = string.Format(myConn1, 服务器名, 系统数据库名);
            SqlConnection conn = new SqlConnection(myConn1);
            conn.Open();
            string strSQL = "exec sp_attach_db '{0}','{1}','{2}'";
            strSQL = string.Format(strSQL, 数据库名.Replace("'", "''"), mdf文件路径.Replace("'", "''"), ldf文件路径.Replace("'", "''"));
            SqlCommand comm = new SqlCommand(strSQL, conn);
            int result = 0;

            // There is no try block, so connection or attach errors propagate to the caller. The
            // value returned is whatever ExecuteNonQuery reports for the sp_attach_db call.
            result = comm.ExecuteNonQuery();
            return result;
        }
        /// <summary>
        /// 数据库脚本另存为文件
        /// </summary>
        public void SQLScriptSaveToFile(string serverName, string userName, string userPassword, string dbName, string sqlScriptFilePath)
        {
            // Scripting uses SQLDMO with a SQL login (server, user, password), not the
            // integrated-security connections used elsewhere in this class.
            SQLDMO.SQLServer server = new SQLDMO.SQLServerClass();
            server.Connect(serverName, userName, userPassword);
            SQLDMO.Databases myDB = server.Databases;

            SQLDMO.Database db = new SQLDMO.DatabaseClass();
            // The user name is passed as the second argument of Item, alongside the database name.
            db = (SQLDMO.Database)myDB.Item(dbName, userName); //数据库名称，和用戶名，默认dbo
            string strSQL;
            // Starts with the CREATE DATABASE script; table scripts are appended after the USE
            // below.
            strSQL = db.Script(SQLDMO.SQLDMO_SCRIPT_TYPE.SQLDMOScript_Default, null, SQLDMO.SQLDMO_SCRIPT2_TYPE.SQLDMOScript2_Default);
            // The USE [db] plus GO is inserted so that the table scripts that follow run inside
            // the newly created database rather than in master.
            strSQL = strSQL + "\r\nUSE " + QuoteIdentifier(dbName) + "\r\nGO\r\n";

            System.Collections.IEnumerator ienumerator = db.Tables.GetEnumerator();
            while (ienumerator.MoveNext())
            {
                SQLDMO.Table msTables;
                msTables = (SQLDMO.Table)ienumerator.Current;
                // Tables whose attributes carry the system-object flag are system tables and are
                // left out of the script.
                if ((msTables.Attributes & SQLDMO.SQLDMO_TABLEATT_TYPE.SQLDMOTabAtt_SystemObject) != 0)
                {
                    continue;
                }
                // Each non-system table's script is appended in the order the SQLDMO Tables
                // collection enumerates them.
                strSQL = strSQL + msTables.Script(
                    SQLDMO.SQLDMO_SCRIPT_TYPE.SQLDMOScript_Default,
                    null,
                    null,
                    SQLDMO.SQLDMO_SCRIPT2_TYPE.SQLDMOScript2_Default);
            }

            // Two files are written: path + "_GO" keeps the batch separators for tools that
            // understand GO, while the plain path has every "GO\r\n" turned into "\n" so the text
            // can be sent as one command, as DBBuild does. For "C:\s.sql" this gives "C:\s.sql_GO"
            // and "C:\s.sql".
            File.WriteAllText(sqlScriptFilePath + "_GO", strSQL);
            File.WriteAllText(sqlScriptFilePath, strSQL.Replace("GO\r\n", "\n"));

            return;
        }//数据库脚本另存为文件
        public bool DBBuild(string strSQLScript, string serverName)//数据库生成
        {
            // The script runs against master so it can create the database itself.
            SqlConnection conn = new SqlConnection(@"Data Source=" + serverName + ";Initial catalog=master;Integrated Security=True;");
            try
            {
                conn.Open();
                // The same "GO\r\n" to "\n" replacement as SQLScriptSaveToFile, so either saved
                // file can be passed in; the whole script is sent as a single command.
                SqlCommand comm = new SqlCommand(strSQLScript.Replace("GO\r\n", "\n"), conn); //建立数据库
                comm.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("错误信息：" + e.ToString());
                return false;
            }
            finally
            {
                // The connection is closed on both the success and failure paths.
                conn.Close();
            }
        }
        /// <summary>
        /// Returns ExecuteNonQuery's count: rows affected for INSERT, UPDATE or DELETE, and -1 for
        /// statements that touch no rows such as DDL. A failure also returns 0, so a successful
        /// UPDATE matching nothing and a failed statement give the same result.
        /// </summary>
        public int ExecuteOneSQLString(string strSQL, string 连接串)//执行一句T-SQL语句
        {
            SqlCommand comm;
            int result = 0;
            try
            {
                // The using block disposes the connection whether the statement succeeds or
                // throws.
                using (SqlConnection conn = new SqlConnection(连接串))
                {
                    conn.Open();
                    comm = new SqlCommand(strSQL, conn);
                    result = comm.ExecuteNonQuery();
                    return result;
                }
            }
            catch (Exception e)
            {
                string msg = "";
                MessageBox.Show("SQL语句：." + strSQL + ".导致以下问题：" + e.Message + "." + msg);
                return 0;
            }
        }
        /// <summary>
        /// 执行一条SQL语句
        /// </summary>
        /// <param name="strSQL">SQL命令</param>
        /// <param name="连接串">组合的连接字符串</param>
        /// <param name="bl">bl为false则不提示错误信息，为true提示</param>
        /// <returns>返回执行后的数据个数，为0表示执行不成功</returns>
        public int ExecuteOneSQLString(string strSQL, string 连接串, bool bl)//执行单句T-SQL语句，并带提示选项
        {
            SqlCommand comm;
            int result = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(连接串))
                {
                    conn.Open();
                    comm = new SqlCommand(strSQL, conn);
                    result = comm.ExecuteNonQuery();
                    return result;
                }
            }
            catch (Exception e)
            {
                if (bl)
                {
                    string msg = "";
                    MessageBox.Show("SQL语句：." + strSQL + ".导致以下问题：" + e.Message + "." + msg);
                }
                return 0;
            }
        }
        public ADODB.Recordset ADO执行SQL语句(string strSQL, string 服务器名, string 数据库名, string 用户名, string 用户密码)
        {
            // The ADODB connection comes from TorvazaADODBApplication.ADOConnnectionMDF with the
            // given server, database and credentials.
            TorvazaADODBApplication ADODBRpt = new TorvazaADODBApplication(); //实例化一个ADO连接工具
            ADODB.Connection connection= ADODBRpt.ADOConnnectionMDF(服务器名, 数据库名, 用户名, 用户密码); //进行连接

            ADODB.Recordset Rs = new Recordset();//实例化 Recordset )对象

            try
            {
                // If Open throws, the empty catch swallows it and the Recordset is returned
                // unopened; callers can tell by its State property.
                Rs.Open(strSQL, connection, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            }
            catch
            {
            }
            //如果 SQL 命令出错就会执行 catch 语句段。
            //定义打开方式为静态表 adOpenStatic 、乐观锁 adLockOptimistic 、 -1 为把数据库中的所有数据全部读入。
            return Rs;
        }
        //查询执行SQL语句，必须是查询语句

        public int QueryRecords(string strSQL, string strConn)//执行查询，返回记录数
        {
            // Counts the rows of the first result set only. A statement that returns no result set
            // leaves Tables empty and Tables[0] throws; exceptions go to the caller, and finally
            // still closes the connection.
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                // The connection is opened explicitly, so Fill leaves it open and the finally
                // block is what closes it.
                conn.Open();
                SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
                DataSet ds = new DataSet();
                myda.Fill(ds);
                return ds.Tables[0].Rows.Count;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Returns every result set the statement produces; errors propagate to the caller after
        /// the connection is closed.
        /// </summary>
        public DataSet QueryDataSet(string strSQL, string strConn)//执行查询，返回数据集
        {
            SqlConnection conn = new SqlConnection(strConn);
            try
            {
                conn.Open();
                SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
                DataSet ds = new DataSet();
                myda.Fill(ds);
                return ds;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Looks the name up in the sysdatabases compatibility view of master, whose filename
        /// column holds the primary data file path.
        /// </summary>
        public string DBNameToFilePath(string serverName, string dbName)
        {
            try
            {
                string strConnection = @"Data Source=" + serverName + ";Initial catalog=master;Integrated Security=True;";
                SqlConnection conn = new SqlConnection(strConnection);
                string strSQL = "Select filename From master.dbo.sysdatabases Where name='" + dbName.Replace("'", "''") + "'";
                // The connection is never opened here; Fill opens and closes it itself.
                SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
                DataSet ds = new DataSet();
                myda.Fill(ds);
                // When no database has that name, Rows[0] throws; the catch shows the message and
                // the method returns null.
                string result = ds.Tables[0].Rows[0][0].ToString();
                return result;
            }
            catch (Exception e)
            {
                MessageBox.Show("错误：" + e.Message);
                return null;
            }
        }//转换数据库名为文件全路径

        /// <summary>
        /// Unlike DBNameToFilePath, the match uses LIKE, so "%" and "_" in dbName act as wildcards:
        /// "shop%" matches both "shop" and "shop2" and the first row returned wins.
        /// </summary>
        public string DBNameToFullPath(string dbName, string strConnection)
        {
            SqlConnection conn = new SqlConnection(strConnection);

            string strSQL = @"select FileName from master.dbo.sysdatabases
         where name like'{0}' ";
            strSQL = string.Format(strSQL, dbName.Replace("'", "''"));
            SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
            DataSet ds = new DataSet();
            myda.Fill(ds);
            // There is no catch: an unknown name makes Rows[0] throw to the caller.
            string result = ds.Tables[0].Rows[0][0].ToString();
            return result;
        } //获取数据库全路径

        /// <summary>
        /// The user name and password go only to the SQLDMO existence check; the restore itself
        /// runs on master with Windows authentication.
        /// </summary>
        public void RestoreMoveDBAsNewDB(string serverName, string userName, string userPassword, string bdBakPathFileName, string dbName, string dbPath)//还原数据库并重新命名数据库，并重定义文件位置
        {
            String strSQL;
            Boolean flag;
            string strConnection; //数据库连接字符串
            strConnection = @"Data Source=" + serverName + ";Initial catalog=master;Integrated Security=True;";
            DialogResult dr;
            // The Yes answer falls through to the restore, which then replaces the database. No
            // and Cancel both abort.
            flag = DBWhetherExists(serverName, userName, userPassword, dbName);
            // When the database does not exist no question is asked and the restore proceeds
            // without REPLACE.
            if (flag)
            {
                dr = MessageBox.Show("此数据库名称已经存在数据库服务器上，是否直接覆盖掉？", "数据库存在", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.No || dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            // MOVE relies on the backup's logical file names being exactly the database name and
            // the database name plus "_Log"; otherwise RESTORE fails. With dbName "shop" and
            // dbPath "D:\db" the files become D:\db\shop_Data.mdf and D:\db\shop_Log.ldf. REPLACE
            // is appended only when the database exists and the user answered Yes.
            strSQL = @"RESTORE DATABASE {0} FROM DISK = '{1}'
     WITH MOVE '{3}' TO '{2}\{3}_Data.mdf',
     MOVE '{3}_Log' TO '{2}\{3}_Log.ldf'" + (flag ? ", REPLACE" : "");
            // {0} takes the bracket-quoted name for the identifier position, while {3} takes the
            // quote-doubled name for positions inside string literals.
            strSQL = string.Format(strSQL, QuoteIdentifier(dbName), bdBakPathFileName.Replace("'", "''"), dbPath.Replace("'", "''"), dbName.Replace("'", "''"));

            // Errors are shown by ExecuteOneSQLString; this method returns nothing either way.
            ExecuteOneSQLString(strSQL, strConnection);
        } //还原数据库并重新命名数据库
        /// <summary>
        /// Same confirm-then-restore flow as RestoreMoveDBAsNewDB, but the files go back to the
        /// locations recorded in the backup and the caller supplies the connection string.
        /// </summary>
        public void RestoreDB(string serverName, string userName, string userPassword, string bdBakPathFileName, string dbName, string strConnection)//还原数据库
        {

            String strSQL;
            Boolean flag;
            DialogResult dr;

            flag = DBWhetherExists(serverName, userName, userPassword, dbName);
            if (flag)
            {
                dr = MessageBox.Show("此数据库名称已经存在数据库服务器上，是否直接覆盖掉？", "数据库存在", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.No || dr == DialogResult.Cancel)
                {
                    return;
                }
            }

            // 还原的SQL命令
            strSQL = @"RESTORE DATABASE {0} FROM DISK = '{1}'" + (flag ? " WITH REPLACE" : "");
            strSQL = string.Format(strSQL, QuoteIdentifier(dbName), bdBakPathFileName.Replace("'", "''"));

            ExecuteOneSQLString(strSQL, strConnection);
        } //还原数据库
        public void BackupDB(string dbName, string bdBakToPathFileName, string strConnection)//数据库备份
        {
            String strSQL;

            // FORMAT writes a new media header, so any earlier backup sets in the target file are
            // overwritten rather than appended to; every backup is labelled with the same NAME.
            strSQL = @"BACKUP DATABASE {0} TO DISK = '{1}' WITH FORMAT, NAME = 'Full Backup'";
            strSQL = string.Format(strSQL, QuoteIdentifier(dbName), bdBakToPathFileName.Replace("'", "''"));

            ExecuteOneSQLString(strSQL, strConnection);
        }
        /// <summary>
        /// Wraps a name in brackets and doubles any "]" inside it, so "a]b" becomes "[a]]b]". A
        /// null name throws NullReferenceException.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
        public void DropDB(string serverName, string userName, string userPassword, string dbName, string strConnection)//删除数据库
        {
            try
            {
                // ExecuteOneSQLString catches and reports SQL errors itself, so the catch below is
                // reached only by exceptions raised outside it, such as a null dbName in
                // QuoteIdentifier.
                string strSQL = @"DROP DATABASE {0}";
                strSQL = string.Format(strSQL, QuoteIdentifier(dbName));
                ExecuteOneSQLString(strSQL, strConnection);
            }
            catch
            {
                MessageBox.Show("数据库脱离错误");
            }
        }
        public void DetachDB(string serverName, string userName, string userPassword, string dbName, string strConnection)//数据库脱离
        {
            string dbFullPath;
            string strSQL;
            // The file path is read before detaching because sysdatabases no longer lists the
            // database afterwards; this call sits outside the try, so an unknown name throws to
            // the caller.
            dbFullPath = DBNameToFullPath(dbName, strConnection);
            // USE MASTER moves the session off the target database first, since SQL Server refuses
            // to detach a database that is in use.
            strSQL = @"
USE MASTER EXEC sp_detach_db '{0}' ";

            strSQL = string.Format(strSQL, dbName.Replace("'", "''"));
            try
            {

                ExecuteOneSQLString(strSQL, strConnection);

                MessageBox.Show("数据库" + dbFullPath + "脱离成功", "提示", MessageBoxButtons.OK);
            }
            catch (Exception e)
            {
                MessageBox.Show("数据库脱离错误：" + e.ToString(), "提示", MessageBoxButtons.OK);
            }
        } //数据库脱离
        //检查数据库是否存在，三种方法：1、使用SQLDMO，2、使用LINQ，3、使用T-SQL语句查询
        public bool DBWhetherExists(string serverName, string userName, string userPassword, string dbName)//检查数据库是否存在，使用SQLDMO方式
        {
            try
            {
                SQLDMO.SQLServer server = new SQLDMO.SQLServerClass();
                server.Connect(serverName, userName, userPassword);
                SQLDMO.Databases myDB = server.Databases;

                SQLDMO.Database db = new SQLDMO.DatabaseClass();
                db = (SQLDMO.Database)myDB.Item(dbName, userName);
                bool bl;
                // The comparison is ordinal and case-sensitive: if the collection returns "Shop"
                // for a request of "shop", the result is false.
                if (db.Name == dbName)
                {
                    bl = true;
                }
                else
                {
                    bl = false;
                }
                return bl;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Connects with dbName as the initial catalog and lets DataContext.DatabaseExists decide;
        /// there is no try, so connection errors propagate.
        /// </summary>
        public bool DBWhetherExists(string serverName, string dbName)//检查数据库是否存在，使用LINQ方式
        {
            string strConnection;
            strConnection = @"Data Source={0};Initial Catalog={1};Integrated Security=True";
            strConnection = string.Format(strConnection, serverName, dbName);
            DataContext dataContext = new DataContext(strConnection);
            bool isDB = dataContext.DatabaseExists();
            return isDB;
        }
        public bool DBWhetherExists(string serverName, string dbName, int row)//检查数据库是否存在，使用系统表查询方式
        {
            string strSQL;
            bool bl;
            // Exact-name lookup in master's sysdatabases with quotes doubled; an empty result
            // means the database is not present on that server.
            strSQL = "select name from master.dbo.sysdatabases where name='" + dbName.Replace("'", "''") + "'";
            try
            {
                SqlConnection conn = new SqlConnection(@"Data Source=" + serverName + ";Initial catalog=master;Integrated Security=True;");

                SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
                DataSet ds = new DataSet();
                myda.Fill(ds);
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    bl = false; //"此数据库未附加到MSSQL中去";
                }
                else
                {
                    bl = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(@"查询有问题需要检查脚本如下：
" + e.ToString(), "错误提示");
                bl = false;
            }

            return bl;
        }
        public void DBStates(string dbName, string strConnection)//数据库状态检查
        {
            SqlConnection connection = new SqlConnection(strConnection);
            try
            {
                // DATABASEPROPERTYEX returns a status such as ONLINE or OFFLINE; for an unknown
                // name it returns NULL, which is shown as a blank message box.
                string strSQL = @"Select DATABASEPROPERTYEX('{0}','Status')";
                strSQL = string.Format(strSQL, dbName.Replace("'", "''"));

                SqlDataAdapter myda = new SqlDataAdapter(strSQL, connection);
                DataSet ds = new DataSet();

                myda.Fill(ds);
                // Errors propagate to the caller; finally still closes the connection that Fill
                // opened and closed.
                MessageBox.Show(ds.Tables[0].Rows[0][0].ToString());
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
        //FlexGrid控件填充
        public string[,] QueryOneString(string strSQL, string serverName, string dbName)//返回数据源控件数组值
        {
            SqlConnection connection;
            SqlDataAdapter myda;
            DataSet ds;

            string[,] s = null;
            try
            {
                // A null or empty server defaults to the local instance and a null or empty
                // database to master; the same defaults appear in the other server-and-database
                // query helpers.
                if (string.IsNullOrEmpty(serverName))
                {
                    serverName = ".";//当服务器名为空或者""时，将"."即本机服务器值赋给它；
                }
                if (string.IsNullOrEmpty(dbName))
                {
                    dbName = "master";//当选择数据库名为空或者""时，将"master"即系统数据库赋给它；
                }
                //向服务器发出连接指令；
                connection = new SqlConnection("Data Source=" + serverName + ";Initial Catalog=" + dbName + ";Integrated Security=True");
                //发送SQL语句；
                myda = new SqlDataAdapter(strSQL, connection);
                ds = new DataSet();

                //接收服务器返回信息；
                myda.Fill(ds);
                // An empty first result set is treated like a failure: a message is shown and null
                // returned.
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show("数据源为零", "系统");
                    return null;
                }
                int row;
                int col;

                DataTable myTable = ds.Tables[0];
                // Every cell of the first result table is copied as text, so a 2-row, 3-column
                // result gives s[2,3], with s[1,2] holding the second row's third column; NULL
                // values become empty strings through DBNull.ToString.
                s = new string[myTable.Rows.Count, myTable.Columns.Count];
                for (row = 0; row < myTable.Rows.Count; row++)
                {
                    for (col = 0; col < myTable.Columns.Count; col++)
                    {
                        s[row, col] = myTable.Rows[row][col].ToString();

                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("查询出错，暂时无数据。" + err.ToString(), "错误提示");
                s = null;
            }
            return s;
        }
        //导出表和字段名
        public void OutDBTablesNameAndFieldsName(string serverName, string userName, string userPassword, string dbName, string sqlScriptFilePath)
        //导出数据库中表名永字段名
        {
            try
            {
                SQLDMO.SQLServer server = new SQLDMO.SQLServerClass();
                server.Connect(serverName, userName, userPassword);
                SQLDMO.Databases myDB = server.Databases;
                SQLDMO.Database db = new SQLDMO.DatabaseClass();
                db = (SQLDMO.Database)myDB.Item(dbName, userName); //数据库名称，和用戶名，默认dbo
                string strFieldsSQL;

                // The output puts each table on its own line as 【name】 followed by its column
                // names, each ending with a comma, for example "【Users】Id,Name,". System tables
                // are not filtered out here.
                strFieldsSQL = "\n";

                System.Collections.IEnumerator ienumerator = db.Tables.GetEnumerator();
                while (ienumerator.MoveNext())
                {
                    SQLDMO.Table msTables;
                    msTables = (SQLDMO.Table)ienumerator.Current;
                    //表名
                    strFieldsSQL = strFieldsSQL + "\n";
                    strFieldsSQL = strFieldsSQL + "【" + msTables.Name + "】";

                    System.Collections.IEnumerator ienumerator2 = msTables.Columns.GetEnumerator();
                    while (ienumerator2.MoveNext())
                    { //列名
                        SQLDMO.Column myColumn;
                        myColumn = (SQLDMO.Column)ienumerator2.Current;
                        strFieldsSQL = strFieldsSQL + myColumn.Name + ",";
                    }
                }
                // The text is written once after all tables are listed, replacing any existing
                // file.
                File.WriteAllText(sqlScriptFilePath, strFieldsSQL.Replace("GO\r\n", "\n"));
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误：" + ex.ToString(), "错误提示");

            }
            return;

        }
        public void OutDBTablesIncludeKeyword(string serverName, string userName, string userPassword, string dbName, string sqlScriptFilePath, bool tf, string strInclude)
        //导出数据库表名中包含关键字
        {
            try
            {
                SQLDMO.SQLServer server = new SQLDMO.SQLServerClass();
                server.Connect(serverName, userName, userPassword);
                SQLDMO.Databases myDB = server.Databases;
                SQLDMO.Database db = new SQLDMO.DatabaseClass();
                db = (SQLDMO.Database)myDB.Item(dbName, userName); //数据库名称，和用戶名，默认dbo
                string strFieldsSQL;
                string sfd = "";
                strFieldsSQL = "\n";
                System.Collections.IEnumerator ienumerator = db.Tables.GetEnumerator();
                while (ienumerator.MoveNext())
                {
                    SQLDMO.Table msTables;
                    msTables = (SQLDMO.Table)ienumerator.Current;
                    SQLDMO.SQLDMO_TABLEATT_TYPE ty = msTables.Attributes; //判断是否为系统表
                    // With tf true system tables are kept; with tf false they are skipped.
                    if ((ty & SQLDMO.SQLDMO_TABLEATT_TYPE.SQLDMOTabAtt_SystemObject) != 0 && (!tf))
                    {
                        continue; //跳过系统表
                    }
                    else
                    {
                        //表名
                        strFieldsSQL = strFieldsSQL + "\n";
                        strFieldsSQL = strFieldsSQL + "【" + msTables.Name + "】";

                        System.Collections.IEnumerator ienumerator2 = msTables.Columns.GetEnumerator();
                        while (ienumerator2.MoveNext())
                        { //列名
                            SQLDMO.Column myColumn;
                            myColumn = (SQLDMO.Column)ienumerator2.Current;
                            strFieldsSQL = strFieldsSQL + myColumn.Name + ",";
                        }
                        string strConnection; //数据库连接字符串
                        strConnection = @"Data Source=" + serverName + ";Initial catalog=master;Integrated Security=True;";
                        SqlConnection conn = new SqlConnection(strConnection);
                        // Row data is read over a master connection using a three-part,
                        // bracket-quoted name, so dbName need not be the connection's catalog.
                        string strSQL = "Select * From " + QuoteIdentifier(dbName) + ".dbo." + QuoteIdentifier(msTables.Name);
                        SqlDataAdapter myda = new SqlDataAdapter(strSQL, conn);
                        DataSet ds = new DataSet();
                        myda.Fill(ds);
                        int rowCount = ds.Tables[0].Rows.Count;
                        int columnCount = ds.Tables[0].Columns.Count;
                        for (int i = 0; i < rowCount; i++)
                        {
                            sfd = "";
                            for (int j = 0; j < columnCount; j++)
                            {
                                // Each row is flattened into comma-joined cell text, so a row (1,
                                // "apple") becomes "1,apple,", and the match below tests that
                                // whole string.
                                sfd = sfd + ds.Tables[0].Rows[i][j].ToString() + ",";
                            }
                            // An empty strInclude matches every row because IndexOf("") returns 0;
                            // a null strInclude throws and ends the export through the catch.
                            if (sfd.IndexOf(strInclude) >= 0 && (!sfd.Equals("")))
                            {
                                strFieldsSQL = strFieldsSQL + sfd;
                                strFieldsSQL = strFieldsSQL + "\n";
                            }
                        }
                        // The file is rewritten after each table with the text gathered so far, so
                        // an exception part-way leaves a file holding every table finished before
                        // it.
                        File.WriteAllText(sqlScriptFilePath, strFieldsSQL);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误：" + ex.ToString(), "错误提示");

            }
            return;


        }
        //删除表数据列表
        public void DeleteTablesAllRecord(string serverName, string userName, string userPassword, string dbName, string exclusionTables)//删除表中记录，exclusionTables是排除在外的表名
        {
            try
            {
                SQLDMO.SQLServer server = new SQLDMO.SQLServerClass();
                server.Connect(serverName, userName, userPassword);
                SQLDMO.Databases myDB = server.Databases;
                SQLDMO.Database db = new SQLDMO.DatabaseClass();
                db = (SQLDMO.Database)myDB.Item(dbName, userName); //数据库名称，和用戶名，默认dbo
                string strDeleteRecorder;
                string strconn;
                strconn = "";
                strDeleteRecorder = "";
                System.Collections.IEnumerator ienumerator = db.Tables.GetEnumerator();
                while (ienumerator.MoveNext())
                {
                    SQLDMO.Table msTables;
                    msTables = (SQLDMO.Table)ienumerator.Current;
                    // exclusionTables is matched as a substring of the name wrapped in single
                    // quotes, so "'Log','Config'" skips tables Log and Config. Both the exclusion
                    // check and the system-table check sit inside this branch, so with a null or
                    // empty list every table in the collection, system ones included, is given a
                    // DELETE.
                    if (null != exclusionTables && (!exclusionTables.Equals("")))
                    {
                        if (exclusionTables.IndexOf("'" + msTables.Name + "'") >= 0)
                        {
                            continue; //跳过指定表
                        }
                        SQLDMO.SQLDMO_TABLEATT_TYPE ty = msTables.Attributes; //判断是否为系统表
                        if ((ty & SQLDMO.SQLDMO_TABLEATT_TYPE.SQLDMOTabAtt_SystemObject) != 0)
                        {
                            continue; //跳过系统表
                        }
                    }
                    strconn = "Data Source=" + serverName + ";Initial Catalog=" + dbName + ";Integrated Security=True";
                    strDeleteRecorder = "Delete From " + QuoteIdentifier(dbName) + ".dbo." + QuoteIdentifier(msTables.Name);
                    // Each DELETE is its own call; a table whose delete fails, for example because
                    // of a foreign-key reference, shows a message and the loop continues with the
                    // next table.
                    ExecuteOneSQLString(strDeleteRecorder, strconn);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误：" + ex.ToString(), "错误提示");

            }
            return;
        }
        //datagridview数据源填充
        public DataTable GetTabelOfQueryOneString(string strSQL, string serverName, string dbName)
        {
            SqlConnection connection;
            SqlDataAdapter myda;
            DataSet ds;
            DataTable s = null;
            try
            {
                if (string.IsNullOrEmpty(serverName))
                {
                    serverName = ".";//当服务器名为空或者""时，将"."即本机服务器值赋给它；
                }
                if (string.IsNullOrEmpty(dbName))
                {
                    dbName = "master";//当选择数据库名为空或者""时，将"master"即系统数据库赋给它；
                }
                //向服务器发出连接指令；
                string strConnection = "Data Source=" + serverName + ";Initial Catalog=" + dbName + ";Integrated Security=True";
                connection = new SqlConnection(strConnection);
                //发送SQL语句；
                myda = new SqlDataAdapter(strSQL, connection);
                ds = new DataSet();

                //接收服务器返回信息；
                myda.Fill(ds);

                // Returns the first table even when it has no rows, unlike QueryOneString; a
                // statement with no result set makes Tables[0] throw, which is caught and returned
                // as null.
                s = ds.Tables[0];
            }
            catch (Exception err)
            {
                MessageBox.Show("查询出错，暂时无数据。" + err.ToString(), "错误提示");
                s = null;
            }
            return s;
        }
        public DataTable GetTabelOfQueryOneString(string strSQL, string strConn)
        {
            SqlDataAdapter myda;
            DataSet ds;
            DataTable s;
            try
            {
                SqlConnection connection = new SqlConnection(strConn);
                //发送SQL语句；
                myda = new SqlDataAdapter(strSQL, connection);
                ds = new DataSet();

                //接收服务器返回信息；
                myda.Fill(ds);

                // Same as the overload above but with a caller-supplied connection string and the
                // SQL text included in the error message.
                s = ds.Tables[0];
            }
            catch (Exception err)
            {
                MessageBox.Show("查询" + strSQL + "出错，暂时无数据;" + err.ToString(), "错误提示");
                s = null;
            }
            return s;
        }
        public DataSet GetDataSetOfQueryString(string strSQL, string serverName, string dbName)
        {
            string strConn;
            SqlConnection connection;
            SqlDataAdapter myda;
            DataSet ds;
            DataSet s;
            try
            {
                if (string.IsNullOrEmpty(serverName))
                {
                    serverName = ".";//当服务器名为空或者""时，将"."即本机服务器值赋给它；
                }
                if (string.IsNullOrEmpty(dbName))
                {
                    dbName = "master";//当选择数据库名为空或者""时，将"master"即系统数据库赋给它；
                }
                strConn = "Data Source=" + serverName + ";Initial Catalog=" + dbName + ";Integrated Security=True";
                //向服务器发出连接指令；
                connection = new SqlConnection(strConn);
                //发送SQL语句；
                myda = new SqlDataAdapter(strSQL, connection);
                ds = new DataSet();
                //接收服务器返回信息；
                myda.Fill(ds);
                // Null is returned both on error and when the first result set is empty, with a
                // message shown in each case.
                if (ds.Tables.Count == 0 || 0 == ds.Tables[0].Rows.Count)
                {
                    MessageBox.Show("数据源为零", "系统");
                    return null;
                }
                else
                {
                    s = ds;
                }

            }
            catch (Exception err)
            {
                MessageBox.Show("查询出错，暂时无数据。" + err.ToString(), "错误提示");
                s = null;
            }
            return s;
        }
        public DataSet GetDataSetOfQueryString(string strSQL, string strConn)
        {
            SqlDataAdapter myda;
            DataSet ds;
            DataSet s;
            try
            {
                SqlConnection connection = new SqlConnection(strConn);
                //发送SQL语句；
                myda = new SqlDataAdapter(strSQL, connection);
                ds = new DataSet();

                //接收服务器返回信息；
                myda.Fill(ds);
                // Same null-on-empty rule as the server-and-database overload.
                if (ds.Tables.Count == 0 || 0 == ds.Tables[0].Rows.Count)
                {
                    MessageBox.Show("数据源为零", "系统");
                    return null;
                }
                else
                {
                    s = ds;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("查询" + strSQL + "出错，暂时无数据。" + err.ToString(), "错误提示");
                s = null;
            }
            return s;
        }
        //返回联合查询出来的数据集的数据填充多个数据表
        public DataSet GetDataSetOfQueryString(string strSQL, string[] tabelsName, string serverName, string dbName)
        {
            string str1;
            bool bl;
            // Trimming first lets a trailing ";" be found even with trailing whitespace; "select a
            // from x;select b from y; " ends up with one ";" and so needs two table names. An
            // empty strSQL makes Substring throw before the try block.
            strSQL = strSQL.Trim();
            str1 = strSQL.Substring(strSQL.Length - 1);
            bl = str1 == ";";
            if (bl)
            {
                strSQL = strSQL.Substring(0, strSQL.Length - 1);//去掉末尾的分隔符
            }
            // Statement count must match names: "select a;select b" needs two table names. A ";"
            // inside a string literal is counted too. On a mismatch the message is shown and null
            // is returned, as for a failed query.
            if (Regex.Matches(strSQL, ";").Count != tabelsName.Length - 1)
            {
                MessageBox.Show("查询语句个数与指定数据表个数不一致", "提示");
                return null;
            }
            foreach (string tableName in tabelsName)
            {
                // An empty name is shown and null returned as well.
                if (string.IsNullOrEmpty(tableName))
                {
                    MessageBox.Show("指定数据表名称不能为空", "提示");
                    return null;
                }
            }
            try
            {
                if (string.IsNullOrEmpty(serverName))
                {
                    serverName = ".";//当服务器名为空或者""时，将"."即本机服务器值赋给它；
                }
                if (string.IsNullOrEmpty(dbName))
                {
                    dbName = "master";//当选择数据库名为空或者""时，将"master"即系统数据库赋给它；
                }
                string strConn;
                strConn = "Data Source=" + serverName + ";Initial Catalog=" + dbName + ";Integrated Security=True";
                //向服务器发出连接指令；

                SqlConnection connection = new SqlConnection(strConn);
                //发送SQL语句；
                SqlDataAdapter myda = new SqlDataAdapter(strSQL, connection);

                DataSet ds = new DataSet();
                //接收服务器返回信息；
                myda.Fill(ds);
                int loop = 0;
                // Result tables are renamed in the order they are returned; extra result sets
                // beyond the names given, or a repeated name, throw and end in the catch below
                // with null.
                foreach (DataTable tabel in ds.Tables)
                {
                    tabel.TableName = tabelsName[loop];
                    loop++;
                }
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show("数据源为零", "系统");
                    return null;
                }
                return ds;
            }
            catch (Exception err)
            {
                MessageBox.Show("查询出错，暂时无数据。" + err.ToString(), "错误提示");
                return null;
            }
        }
        ///////////////////////综合采编应用程序常用方法，带提示信息
        public void FieldFillComboBox(string serverIPorName, string DBName, string tabelName, string fieldName, ComboBox comboBox)//依据表名和字段名填充ComboBox
        {
            String strSQL;
            DataTable myTable;
            // The field and table names go into the SQL as given, and the first column of each row
            // is added as the item.
            strSQL = @"Select " + fieldName + @" From " + tabelName;
            myTable = GetTabelOfQueryOneString(strSQL, serverIPorName, DBName);
            // GetTabelOfQueryOneString shows its message and returns null on failure; the box is then left without items.
            if (myTable != null && myTable.Rows.Count > 0)
            {
                // Items are appended to whatever the box already holds; callers that reload clear
                // it first.
                foreach (DataRow d in myTable.Rows)
                {
                    comboBox.Items.Add(d[0]);
                }
            }
            else
            {
                return;
            }
            return;
        }
        public void DeleteComboBoxTextFromDB(string serverIPorName, string DBName, string tableName, string fieldName, ComboBox comboBox, KeyEventArgs eventArgs)//依据表、列、ComboBox的文本删除
        {
            short keydata;
            // 46 is the Keys.Delete key code, so only the Delete key triggers removal; other keys
            // do nothing.
            keydata = Convert.ToInt16(eventArgs.KeyCode);//转换为键码
            //KeyCode为Delete=46
            if (keydata == 46)
            {
                // Every row whose field equals the trimmed box text is deleted.
                String strSQL1 = @"Delete " + tableName + @" where " + fieldName + @"='" + comboBox.Text.Trim().Replace("'", "''") + @"'";
                //执行删除
                ExecuteOneSQLString(strSQL1, "Data Source=" + serverIPorName + ";Initial Catalog=" + DBName + ";Integrated Security=True");
                // DataSource is cleared before Items.Clear because WinForms does not allow the
                // Items collection to be changed while a data source is bound.
                comboBox.DataSource = null;
                comboBox.Items.Clear(); // 清除原有的数据
                FieldFillComboBox(serverIPorName, DBName, tableName, fieldName, comboBox);
                // The text is cleared last because reloading the items does not clear it.
                comboBox.Text = ""; //清空删除框的填入值
            }
        }
        public bool RefreshComboBox(string serverIPorName, string DBName, string tableName, string fieldName, ComboBox comboBox)//依据表、列、Combobox的文本检查记录数据是否属于重复，不重复则添加
        {
            String strSQL1;
            DataTable myDataTable;
            bool bl;

            // Only a truly empty box returns early; text made of spaces passes this check and is
            // trimmed to an empty value in the lookup and insert below.
            if (comboBox.Text == "") //若Combobox数据为空返回值为false
            {
                return false;
            }
            strSQL1 = @"Select * From " + tableName + @" where " + fieldName + "='" + comboBox.Text.Trim().Replace("'", "''") + "'";
            myDataTable = GetTabelOfQueryOneString(strSQL1, serverIPorName, DBName);
            // False is returned both when the value already exists and when the lookup failed and
            // returned null, so nothing is inserted in either case.
            if (myDataTable == null || myDataTable.Rows.Count > 0)//若数据表已有记录则返回值为false
            {
                bl = false;
            }
            else
            {
                strSQL1 = @"Insert into " + tableName + "(" + fieldName + @") values('" + comboBox.Text.Trim().Replace("'", "''") + @"')";
                ExecuteOneSQLString(strSQL1, "Data Source=" + serverIPorName + ";Initial Catalog=" + DBName + ";Integrated Security=True");
                // The typed text is saved before the list is cleared and reloaded, then put back
                // so the user keeps seeing the value that was just inserted. For "Red" absent from
                // the table: insert, reload, restore "Red", return true.
                string typedText = comboBox.Text;
                comboBox.DataSource = null;
                comboBox.Items.Clear(); // 清除原有的数据
                FieldFillComboBox(serverIPorName, DBName, tableName, fieldName, comboBox);
                comboBox.Text = typedText;
                bl = true;
            }
            return bl;
        }

        // 获取数据库中的相关列信息并填充ComboBox，检查记录数据是否属于重复，更新文本框对应的记录
        public bool RefreshComboBoxAndTextBox(string serverIPorName, string DBName, string tableName, string fieldTitle, string fieldContent, ComboBox comboBox, TextBox textBox)//依据Combobox的文本检查记录数据是否属于重复，改变文本框及相关库表记录
        {
            string strSQL;
            DataTable myDataTable;
            bool TFBak;
            TFBak = false;
            // Inserts the combo text as a new title first when it is new; its return value is not
            // used here.
            RefreshComboBox(serverIPorName, DBName, tableName, fieldTitle, comboBox);
            if (textBox.Text.Trim() == "")
            {
                TFBak = false;
            }
            else
            {
                // Looks for a row already holding both the title and the content; with title "Red"
                // and content "#f00", an existing (Red, #f00) row makes the method return false
                // without updating.
                strSQL = @"Select * From " + tableName + @" where " + fieldTitle + "='" + comboBox.Text.Trim().Replace("'", "''") + "' and " + fieldContent + "='" + textBox.Text.Trim().Replace("'", "''") + @"'";
                myDataTable = GetTabelOfQueryOneString(strSQL, serverIPorName, DBName);
                if (myDataTable == null || myDataTable.Rows.Count > 0)
                {
                    TFBak = false;
                }
                else
                {
                    // The UPDATE sets the content on every row whose title matches the combo text,
                    // and true is returned once it is issued.
                    strSQL = @"UPDATE " + tableName + @" set " + fieldContent + "='" + textBox.Text.Trim().Replace("'", "''") + "' Where " + fieldTitle + "='" + comboBox.Text.Trim().Replace("'", "''") + @"'";
                    ExecuteOneSQLString(strSQL, "Data Source=" + serverIPorName + ";Initial Catalog=" + DBName + ";Integrated Security=True");
                    TFBak = true;
                }
            }
            return TFBak;
        }
        public void DeleteComboBoxTextAndTextBoxFromDB(string serverIPorName, string DBName, string tableName, string fieldName, ComboBox comboBox, TextBox textBox, KeyEventArgs eventArgs)//依据表、列、ComboBox的文本,删除及并清除TestBox值
        {
            DeleteComboBoxTextFromDB(serverIPorName, DBName, tableName, fieldName, comboBox, eventArgs);
            //组合删除并且清除TextBox值
            textBox.Text = "";
        }
        public static string SQLServerToCSharpType(string type)//SQLSERVER数据类型 转换 C#数据类型
        {
            string text = string.Empty;
            // Matching is case-insensitive through ToLower, so "NVARCHAR" and "nvarchar" both map
            // to string; a null type throws NullReferenceException.
            switch (type.ToLower())
            {
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "text":
                case "ntext":
                    text = @"string";
                    break;
                case "binary":
                case "varbinary":
                case "image":
                case "timestamp":
                    text = @"byte[]";
                    break;
                case "date":
                case "datetime":
                case "smalldatetime":
                    text = @"DateTime";
                    break;
                case "decimal":
                case "money":
                case "numeric":
                    text = @"decimal";
                    break;
                case "bigint":
                    text = @"Int64";
                    break;
                case "bit":
                    text = @"bool";
                    break;
                case "int":
                    text = @"int";
                    break;
                case "smallint":
                    text = @"Int16";
                    break;
                case "float":
                    text = @"double";
                    break;
                case "real":
                    text = @"Single";
                    break;
                case "uniqueidentifier":
                    text = @"Guid";
                    break;
                case "time":
                    text = @"TimeSpan";
                    break;
                case "sql_variant":
                    text = @"object";
                    break;
                default:
                    // Types with no case here, such as tinyint, smallmoney, datetime2 or xml,
                    // return the message text itself in place of a type name, after showing it in
                    // a message box.
                    text = @"系统尚未接收这类SQL数据类型";
                    MessageBox.Show(@"系统尚未接收这类SQL数据类型");
                    break;
            }
            return text;
        }
    }
    #endregion
}
