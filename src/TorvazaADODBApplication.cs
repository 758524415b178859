/*
 * Opens ADO connections to a SQL Server database whose server, login and database name are kept in
 * the registry through a WshShell, and runs small catalog and data queries over them. When the
 * database is missing, the connect paths try to attach data and log files from the program folder,
 * and otherwise restore one from a backup file, using helpers on TorvazaDataBaseApplication. Most
 * instance methods share the cn field, which TryConnectDatabase, ClientConnectDB or
 * AskAttachDatabase set, so one of these must run before the query methods. Static methods turn
 * ADO recordsets into ADO.NET tables and list table and key names as delimited strings.
 */
using System;
using System.Windows.Forms;
using System.IO;
using IWshRuntimeLibrary;
using Microsoft.VisualBasic;
using System.Data;
using System.Data.SqlClient;
namespace Torvaza
{
    public partial class TorvazaADODBApplication
    {
        /// <summary>
        /// Name of the target database. It is read into the connection string and catalog queries
        /// as written, so it must be set before ConnectDB or ClientConnectDB runs.
        /// </summary>
        public string DatabaseName;
        /// <summary>
        /// Server host or address. TryConnectDatabase stores it back with SQLServerInstance
        /// appended, so after that call it holds the full server\instance name.
        /// </summary>
        public string ServerIPOrName;
        public string UserName;
        public string UserPassword;
        /// <summary>
        /// Full registry key path under which the four connection settings are stored as values. It
        /// is joined with a backslash and a value name for each read, write and delete.
        /// </summary>
        public string LdREGRoot;
        /// <summary>
        /// Suffix appended to a host to form a named-instance server name. It includes its own
        /// leading backslash, so callers concatenate it with no separator.
        /// </summary>
        public string SQLServerInstance;
        /// <summary>
        /// Shared connection used by GetOneMaxInteger, GetEmployeeNumber, RsTableDelete and
        /// GetADORecordset(string). It may be replaced, set to null on a failed connect, or closed
        /// by AskAttachDatabase.
        /// </summary>
        public ADODB.Connection cn;
        public WshShell reg ;
        public TorvazaDataBaseApplication TorvazaNetDB;
        /// <summary>
        /// Sets the default registry root and instance suffix and creates the connection, shell and
        /// database helper. The server, database and login fields stay null until assigned or read
        /// from the registry.
        /// </summary>
        public TorvazaADODBApplication()
        {
            this.LdREGRoot = "HKEY_CURRENT_USER\\SOFTWARE\\VB and VBA Program Settings\\DBSetup";
            this.SQLServerInstance = @"\绿宇皇化妆品";
            this.cn = new ADODB.Connection();
            reg = new WshShell();
            this.TorvazaNetDB = new TorvazaDataBaseApplication();
        }

        /// <summary>
        /// Applies the same defaults as the parameterless constructor, then stores the four
        /// connection settings.
        /// </summary>
        public TorvazaADODBApplication(string serverIPorName, string databaseName, string userName, string userPassword)
        {
            this.LdREGRoot = "HKEY_CURRENT_USER\\SOFTWARE\\VB and VBA Program Settings\\DBSetup";
            this.SQLServerInstance = @"\绿宇皇化妆品";
            this.cn = new ADODB.Connection();
            reg = new WshShell();
            this.TorvazaNetDB = new TorvazaDataBaseApplication();
            this.DatabaseName = databaseName;
            this.ServerIPOrName = serverIPorName;
            this.UserName = userName;
            this.UserPassword = userPassword;
        }

        /// <summary>
        /// Assigns the defaults first and then overwrites the instance suffix and registry root
        /// with the arguments. The resulting fields therefore hold exactly what the caller passed,
        /// including null.
        /// </summary>
        public TorvazaADODBApplication(string serverIPorName, string sqlServerInstance, string ldREGRoot, string databaseName, string userName, string userPassword)
        {
            this.LdREGRoot = "HKEY_CURRENT_USER\\SOFTWARE\\VB and VBA Program Settings\\DBSetup";
            this.SQLServerInstance = @"\绿宇皇化妆品";
            this.cn = new ADODB.Connection();
            reg = new WshShell();
            this.TorvazaNetDB = new TorvazaDataBaseApplication();
            this.DatabaseName = databaseName;
            this.ServerIPOrName = serverIPorName;
            this.UserName = userName;
            this.UserPassword = userPassword;
            this.SQLServerInstance = sqlServerInstance;
            this.LdREGRoot = ldREGRoot;
        }

        /// <summary>
        /// Opens connection by one of three routes. If the database already exists on the server,
        /// it connects directly. If the data and log files are both present, it attaches them
        /// first. Otherwise it restores from backupFileName. The file names are appended to a
        /// directory path with no separator, so they must begin with a backslash. Returns true on
        /// every path that finishes. Any exception shows a message and ends the process.
        /// </summary>
        bool ADOConnection(ADODB.Connection connection, string serverName, string databaseName, string userName, string userPassword, string dataFileName, string logFileName, string backupFileName)
        {
            bool RetBool = false;
            bool attachFailed;
            DirectoryInfo TheFolder;
            TorvazaDataBaseApplication TorvazaDB = new TorvazaDataBaseApplication();
            try
            {
                // The trailing 0 is passed through to DBWhetherExists unchanged.
                bool FirstBool = TorvazaDB.DBWhetherExists(serverName, databaseName, 0);
                if (FirstBool == true)
                {
                    // The final -1 leaves the open options unspecified. The client cursor location
                    // is set after opening so that recordsets opened later on this connection use
                    // client-side cursors.
                    connection.Open("Driver={SQL Server};Database=" + databaseName + ";Server=" + serverName + ";UID=" + userName + ";PWD=" + userPassword, "", "", -1);
                    connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                    RetBool = true;
                }
                else
                {
                    // Both the .mdf and the .ldf must exist. If either is missing, control falls
                    // to the restore branch.
                    bool filesExist = System.IO.File.Exists(new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().Info.DirectoryPath + dataFileName)
                        && System.IO.File.Exists(new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().Info.DirectoryPath + logFileName);
                    if (filesExist == true)
                    {
                        // The attach result is negated, so attachFailed is true when AttachDBFile
                        // returns false. That case shows a message and exits the process before
                        // the open below.
                        attachFailed = !TorvazaDB.AttachDBFile(System.Environment.CurrentDirectory + dataFileName, serverName, databaseName);
                        if (attachFailed == true)
                        {
                            MessageBox.Show("未找到与共享服务器连接的数据库,请核实服务器数据库是否正常再重新启动化妆品系统!", "附加数据库提示", MessageBoxButtons.OK);
                            Environment.Exit(0);
                        }
                        connection.Open("Driver={SQL Server};Database=" + databaseName + ";Server=" + serverName + ";UID=" + userName + ";PWD=" + userPassword, "", "", -1);
                        connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                        RetBool = true;
                    }
                    else
                    {
                        // Uses the current directory both as the base of the backup path and as
                        // the target folder for the restored files.
                        TheFolder = new DirectoryInfo(System.Environment.CurrentDirectory);
                        TorvazaDB.RestoreMoveDBAsNewDB(serverName, "", "", TheFolder.ToString() + backupFileName, databaseName, TheFolder.ToString());
                        connection.Open("Driver={SQL Server};Database=" + databaseName + ";Server=" + serverName + ";UID=" + userName + ";PWD=" + userPassword, "", "", -1);
                        connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                        RetBool = true;
                    }
                }
            }
            catch (Exception)
            {
                // On any failure the method connects without a database, runs an existence query
                // for the name, shows an error and exits. Callers never see an exception or a
                // false result from this block.
                ADODB.Recordset MsRes = new ADODB.Recordset();
                connection.Open("Driver={SQL Server};Server=" + serverName + ";UID=" + userName + ";PWD=" + userPassword, "", "", -1);
                // Quotes in the database name are doubled so the name stays inside the N'...'
                // literal. For example, o'x becomes o''x, and null becomes an empty string.
                string safeDatabaseName = (databaseName ?? "").Replace("'", "''");
                string strSQL = "if exists (select name from master.dbo.sysdatabases where name = N'" + safeDatabaseName + "')" + Constants.vbCrLf + " SELECT 1 AS res ELSE SELECT 0 AS res";
                MsRes.Open(strSQL, connection, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
                MessageBox.Show("sql server遇到错误!");
                System.Environment.Exit(0);
                RetBool = false;
            }
            return RetBool;
        }
        /// <summary>
        /// Fills the four ref arguments from registry values under LdREGRoot. Values are read in
        /// order: server, user, password, database. If one read fails, the arguments already
        /// assigned keep their new values, the rest keep what the caller passed, and a message box
        /// shows the exception text instead of throwing.
        /// </summary>
        public void BulitDBLDCmmEDReadRegedit(ref string serverIPorName, ref string databaseName, ref string userName, ref string userPassword)
        {
            try
            {
                serverIPorName = this.reg.RegRead((LdREGRoot + "\\ServerIP")).ToString();
                userName = this.reg.RegRead((LdREGRoot + "\\UserName")).ToString();
                userPassword = this.reg.RegRead(LdREGRoot + "\\UserPW").ToString();
                databaseName = this.reg.RegRead((LdREGRoot + "\\DatabaseName")).ToString();
            }
            catch (Exception ex)
            {
                    string message = $"win 注册表体系！本软件管理员可以录入服务器ip ,用户名, 数据库 用户密码以 便用于此软件！ \r\n 异常信息：{ex.ToString()}";
                    System.Windows.Forms.MessageBox.Show(message, "异常信息");
            }
        }

        /// <summary>
        /// Writes the four settings as REG_SZ values under LdREGRoot in this order: database,
        /// server, user, password. A null argument throws on ToString, which leaves the earlier
        /// values already written. BulitDBLDCmmEDReadRegedit reads them back under the same value
        /// names.
        /// </summary>
        public void BulitDBLDCmmEDWriteRegedit(string serverIPorName, string DBName, string UserName, string userPassword)
        {
            object value;
            object valueType = "REG_SZ";
            value = DBName.ToString();
            this.reg.RegWrite(LdREGRoot + "\\DatabaseName", value, valueType);
            value = serverIPorName.ToString();
            this.reg.RegWrite(this.LdREGRoot + "\\ServerIP", value, valueType);
            value = UserName.ToString();
            this.reg.RegWrite(LdREGRoot + "\\UserName", value, valueType);
            value = userPassword.ToString();
            this.reg.RegWrite(LdREGRoot + "\\UserPW", value, valueType);
        }

        /// <summary>
        /// Returns MAX of the given column in the given table through cn, or 0 when the result is
        /// NULL, as with an empty table or an all-NULL column. Table and column names are inserted
        /// into the SQL as written, so they must be valid identifiers. For example, values 3, 7 and
        /// 5 give 7.
        /// </summary>
        public int GetOneMaxInteger(string strTableName, string strFieldName)
        {
            ADODB.Recordset Rs = null;
            int RetmNumber;
            Rs = new ADODB.Recordset();
            string strSQL = $"SELECT MAX({strFieldName}) AS 最大序号 FROM {strTableName}";
            Rs.Open(strSQL,cn,ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            // The alias in the SELECT and the field name read here must match, or the lookup
            // fails.
            if (!Information.IsDBNull(Rs.Fields["最大序号"].Value))
            {
                RetmNumber = System.Convert.ToInt32(Rs.Fields["最大序号"].Value);
            }
            else
            {
                RetmNumber = 0;
            }
            return RetmNumber;
        }

        /// <summary>
        /// Selects one column with an optional caller-supplied clause (such as a WHERE) appended as
        /// written. More than one row shows the count and ends the application. No rows returns -1.
        /// Exactly one row returns that value converted to int.
        /// </summary>
        public int GetEmployeeNumber(string strFieldName, string strTableName, string strCondition)
        {
            ADODB.Recordset Rs = null;

            bool bOk,bGettrue;
            int num;
            Rs = new ADODB.Recordset();
            string strSQL = $"select {strFieldName} from {strTableName} {strCondition}";
            Rs.Open(strSQL,cn,ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            // RecordCount reflects the full row count here because the recordset uses a static
            // cursor on a connection set to client-side cursors.
            bOk = Rs.RecordCount > 1;
            if (bOk == true)
            {
                Interaction.MsgBox("找到" + Rs.RecordCount + "条记录,请确认查核!", MsgBoxStyle.OkOnly, "提示信息");
                // EndApplication ends the whole program, so the code below never runs for a
                // multi-row result.
                EndApplication();
            }
            bGettrue = Rs.RecordCount == 1;
            if (!bGettrue)
            {
                num = -1;
                return num;
            }

            num = System.Convert.ToInt32(Rs.Fields[strFieldName].Value);
            
            return num;
        }
        /// <summary>
        /// Runs an unconditional DELETE on the named table through cn and always returns true. A
        /// database error surfaces as an exception instead of a false result.
        /// </summary>
        public bool RsTableDelete(string rsTable)
        {
            ADODB.Recordset Rs = null;
            bool RetBool = true;
            Rs = new ADODB.Recordset();
            string strSQL = $"delete from {rsTable}";
            Rs.Open(strSQL,cn,ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            return RetBool;
        }

        /// <summary>
        /// Opens a new connection to an Access .mdb file through the Jet 4.0 OLE DB provider with
        /// an empty user and password. Share Deny None lets other processes open the file too. The
        /// caller owns the returned connection and must close it.
        /// </summary>
        public ADODB.Connection ADOConnnectionMDB(string mdbPath)
        {
            ADODB.Connection connection = new ADODB.Connection();
            string sqlCon = "Provider=Microsoft.Jet.OLEDB.4.0;User ID=;Password=;Data Source= " + mdbPath + "; Mode=Share Deny None";
            // Set before Open here, so the connection is client-side from the start.
            connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            connection.Open(sqlCon,"","",0);
            return connection;
        }

        /// <summary>
        /// Opens a new connection with the SQL Server ODBC driver and client-side cursors. On any
        /// failure it shows a message and returns null, so callers test the result for null rather
        /// than catching.
        /// </summary>
        public ADODB.Connection ADOConnnectionMDF(string serverIPorName, string DatabaseName, string UserName, string userPassword)
        {
            ADODB.Connection connection = new ADODB.Connection();
            ADODB.Connection ReturnArg;
            try
            {
                connection.Open("Driver={SQL Server};Database=" + DatabaseName + ";Server=" + serverIPorName + ";UID=" + UserName + ";PWD=" + userPassword,"","",-1);
                connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                ReturnArg = connection;
            }
            catch
            {
                MessageBox.Show("无法建立本软件已经统一定义的数据库访问规则,请核对链接信息!");
                ReturnArg = null;
            }
            return ReturnArg;
        }

        /// <summary>
        /// Returns the primary-key column names of tableName joined with commas, for example
        /// "Id,Line". The catalog query selects index keys from indexes whose status has bit 16
        /// set, limited to user tables. When no rows come back, RetS is empty, Remove(-1) throws,
        /// and the catch returns "". Any other error also returns "".
        /// </summary>
        public string GetTableKeyWord(ADODB.Connection cn, string tableName)
        {
            string FinalRet;
            int I;
            string RetS;
            ADODB.Recordset RsType = null;
            RetS = "";
            RsType = new ADODB.Recordset();
            try
            {
                // Quotes are doubled so the table name stays inside the N'...' literal passed to
                // object_id.
                string safeTableName = (tableName ?? "").Replace("'", "''");
                string Sql查询表主键 = $@"SELECT c.name
                              FROM sysindexes AS A With(nolock)
                              INNER JOIN sysindexkeys AS B With(nolock) ON A.indid = B.indid AND A.id = B.id
                              INNER JOIN syscolumns AS C With(nolock) ON A.id = C.id AND B.colid = C.colid AND B.colorder = C.colorder
                              WHERE (A.id = object_id(N'{safeTableName}')) AND (objectproperty(A.id, N'IsUserTable') = 1) AND 
                                    (A.status&16)<>0 ";
                RsType.Open(Sql查询表主键, cn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
                RsType.MoveFirst();
                I = 0;
                // Loops by the client-side RecordCount and appends a comma after each name. The
                // trailing comma is removed after the loop.
                while (I < RsType.RecordCount)
                {
                    RetS = RetS + RsType.Fields[0].Value.ToString() + ",";
                    RsType.MoveNext();
                    I = I + 1;
                }

                RetS = RetS.Remove(RetS.Length - 1);
                
                FinalRet= RetS;
            }
            catch
            {
                FinalRet= "";
            }
            return FinalRet;
        }

        /// <summary>
        /// Builds one entry per user table in the form "name|keys", for example "Orders|Id,Line".
        /// Each table costs an extra GetTableKeyWord query. A table without a primary key gives
        /// "name|". An empty catalog gives an empty array.
        /// </summary>
        public string[] GetDBAllKeys(ADODB.Connection cn)
        {
            string tableName;
            int I;
            string[] RetStr;
            ADODB.Recordset RsType = null;
            tableName = "";
            RsType= GetADORecordset(cn, @"select name from sysobjects where xtype='u' and status >0");
            // The array is sized from RecordCount before iterating, so the loop fills every slot
            // exactly once.
            RetStr = new string[RsType.RecordCount];
            I = 0;
            if (RsType.RecordCount > 0)
            {
                RsType.MoveFirst();
                while (RsType.EOF == false)
                {
                    tableName = RsType.Fields["name"].Value.ToString().Trim();
                    RetStr[I] = tableName + "|" + GetTableKeyWord(cn, tableName);
                    I = I + 1;
                    RsType.MoveNext();
                }
            }
            RsType.Close();
            return RetStr;
        }
        /// <summary>
        /// Looks up the key string of one table by rebuilding the full GetDBAllKeys list and
        /// scanning it for an exact, case-sensitive name match. Every call queries every table.
        /// Returns "" when the table is not found.
        /// </summary>
        public string KeyWordsFromDB(ADODB.Connection cn, string tableName)
        {
            string RetS;
            string[] tableKeys, parts;
            int I;
            string entry;
            tableKeys = GetDBAllKeys(cn);
            I = 0;
            while (I < tableKeys.Length)
            {
                entry = tableKeys[I];
                // Each entry has one '|' between the table name and the key list, so parts[1] is
                // the comma-joined key columns.
                parts = entry.Split('|');
                if (parts[0] == tableName)
                {
                    RetS = parts[1];
                    return RetS;
                }

                I = I + 1;
            }

            RetS = "";
            return RetS;
        }
        /// <summary>
        /// Runs strSQL and returns the column values of the first row only, in field order. DBNull
        /// values are kept as they are. The recordset is left open, and the open options are 0
        /// rather than the -1 used elsewhere.
        /// </summary>
        public System.Collections.Generic.List<object> SolveConverges(string strSQL, ADODB.Connection cn)
        {
            ADODB.Recordset Rs = new ADODB.Recordset();
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            Rs.Open(strSQL, cn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, 0);
            int iCount = 0;
            while (iCount < Rs.Fields.Count)
            {
                values.Add(Rs.Fields[iCount].Value);
                iCount = iCount + 1;
            }

            return values;
        }

        /// <summary>
        /// Opens a static, optimistic recordset on the shared cn. The caller owns the result and is
        /// expected to close it. This fails if cn is null or closed.
        /// </summary>
        public ADODB.Recordset GetADORecordset(string strSQL)
        {
            ADODB.Recordset Rs = null;
            if (Rs == null)
            {
                Rs = new ADODB.Recordset();
                Rs.Open(strSQL, this.cn, ADODB.CursorTypeEnum.adOpenStatic,ADODB.LockTypeEnum.adLockOptimistic,-1);
            }
            return Rs;
        }

        /// <summary>
        /// Same as the overload above, but on the connection passed in. GetDBAllKeys and
        /// NamesOfDBTablesAndFields use it for their catalog queries.
        /// </summary>
        public ADODB.Recordset GetADORecordset(ADODB.Connection cn, string strSQL)
        {
            ADODB.Recordset Rs = null;
            if (Rs == null)
            {
                Rs = new ADODB.Recordset();
                Rs.Open(strSQL, cn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            }
            return Rs;
        }

        /// <summary>
        /// Runs sp_MShelpcolumns for the table, advances five result sets past the first with
        /// NextRecordset, and returns the third column of the current row of the set reached. It
        /// fails if fewer result sets or rows come back.
        /// </summary>
        public string GetTableKeyWord1(ADODB.Connection cn, string tableName)
        {
            ADODB.Recordset RsType = null;
            ADODB.Recordset RsTableKeyWords = null;
            string RetKeyWord;
            object recordsAffected;
            RetKeyWord = "";
            RsType = new ADODB.Recordset();
            RsTableKeyWords = new ADODB.Recordset();
            RsTableKeyWords.Open("sp_MShelpcolumns @tabname = N'" + (tableName ?? "").Replace("'", "''") + "'", cn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
            recordsAffected = 0;
            for (int step = 0; step < 5; step++)
            {
                RsType = RsTableKeyWords.NextRecordset(out recordsAffected);
            }
            RetKeyWord = RsType.Fields[2].Value.ToString();

            return RetKeyWord;
        }

        /// <summary>
        /// Builds a text listing of every user table. Each entry starts on a new line with the
        /// table name and a fixed label suffix, followed by every column name from sp_MShelpcolumns
        /// with a trailing comma, then a line break. For example, a table T with columns a and b
        /// gives the table line then "a,b,". No user tables gives "".
        /// </summary>
        public string NamesOfDBTablesAndFields(ADODB.Connection cn)
        {
            int I;
            string SQL;
            ADODB.Recordset RsType, RsTmp;
            string RetS = "";
            RsType = GetADORecordset(cn, "select name from sysobjects where xtype='u' and status >0");
            if (RsType.RecordCount > 0)
            {
                RsType.MoveFirst();
                RetS = "";
                while (RsType.EOF == false)
                {
                    SQL = "sp_MShelpcolumns @tabname = N'" + RsType.Fields["name"].Value.ToString().Replace("'", "''") + "'";
                    RsTmp = GetADORecordset(cn, SQL);
                    RetS = RetS + System.Environment.NewLine + RsType.Fields["name"].Value.ToString() + "    表名";
                    // The counter only controls how many rows are read, from RecordCount down to
                    // zero. Rows are still consumed from first to last by MoveNext.
                    I = RsTmp.RecordCount - 1;
                    while (I >= 0)
                    {
                        RetS = RetS + RsTmp.Fields["col_name"].Value.ToString() + ",";
                        RsTmp.MoveNext();
                        I = I - 1;
                    }
                    RsTmp.Close();
                    RetS = RetS + System.Environment.NewLine;
                    RsType.MoveNext();
                }
            }
            RsType.Close();

            return RetS;
        }

        /// <summary>
        /// Returns 1 when TryConnectDatabase succeeds. Otherwise it asks the user through
        /// AskAttachDatabase and returns 0 for Yes, -1 for No and 0 for any other answer, showing
        /// an explanatory message for Yes and No.
        /// </summary>
        public int ConnectDB()
        {
            int connectServerDBNumber;
            bool ADOConResult, Sk;

            ADOConResult = TryConnectDatabase();
            if (ADOConResult == true)
            {
                connectServerDBNumber = 1;
                return connectServerDBNumber;
            }

            DialogResult answer = AskAttachDatabase();
            Sk = answer == DialogResult.Yes;
            if (Sk == true)
            {
                MessageBox.Show("文件正在被使用，您可以使用附加的 方式使用数据库，\r\n需要先与正在操作Server的工作者协商关闭数据库事情,或重启Server之后\r\n软件正以脱机演示版运行！", "提示信息");
                connectServerDBNumber = 0;
                return connectServerDBNumber;
            }

            Sk = answer == DialogResult.No;
            if (Sk == true)
            {
                MessageBox.Show("打开云数据库通知：\r\n驱动数据平台服务器数据库（非本化妆品软件同简称的绿地钰百数据库名称）文件失败,\r\n请找管理员软件检查服务器端相关数据库文件情况!");
                connectServerDBNumber = -1;
                return connectServerDBNumber;
            }

            connectServerDBNumber = 0;
            return connectServerDBNumber;
        }
        /// <summary>
        /// Asks the user how to proceed. On Yes it reconnects cn to master, runs a query checking
        /// whether DatabaseName exists, deletes the settings key under LdREGRoot, and closes cn.
        /// That leaves cn closed, or null if the connect failed. On No it only shows a message. The
        /// answer is returned for ConnectDB to map to a code.
        /// </summary>
        DialogResult AskAttachDatabase()
        {
            DialogResult answer;
            string strSQL;
            var rs = new ADODB.Recordset();
            answer = MessageBox.Show("数据库库文件已经被使用,您希望为程序建立共享数据么（一般采用在共享服务器上使用数据库的方式）\r\n选‘是’  软件将连接数据库重新试用 \r\n选‘否 ’程序将尝试创建新数据库文件 如果服务器正在作为不同服务使用请协商暂时选择否\r\n点‘取消’ 本软件将重启!", "附加数据库提示", MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
            {
                cn = ADOConnnectionMDF(ServerIPOrName, "master", UserName, UserPassword);
                strSQL = "if exists (select name from master.dbo.sysdatabases where name = N'" + (DatabaseName ?? "").Replace("'", "''") + "')" + Constants.vbCrLf + " SELECT 1 AS res ELSE SELECT 0 AS res";
                if (cn != null)
                {
                    rs.Open(strSQL, cn, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockOptimistic, -1);
                }
                // The trailing backslash makes WshShell treat the path as a key, so the whole
                // settings key is removed rather than one value. The settings must then be entered
                // again before the next registry read.
                reg.RegDelete(LdREGRoot + "\\");
                if (cn != null)
                {
                    cn.Close();
                }
            }
            else if (answer == DialogResult.No)
            {
                MessageBox.Show("数据库库文件附加成功,请重启本化妆品管理软件!", "附加数据库提示", MessageBoxButtons.OK);
            }
            return answer;
        }
        /// <summary>
        /// Appends SQLServerInstance to ServerIPOrName and stores the result back in the field,
        /// then connects cn. If the database is missing, it attaches fixed .mdf and .ldf files from
        /// the BackupDB subfolder of the working directory when both exist, or restores from a
        /// fixed backup file there otherwise. Returns true only when cn ends non-null.
        /// </summary>
        bool TryConnectDatabase()
        {
            bool result;
            DirectoryInfo TheFolder;
            bool IsOk, Condition;
            ServerIPOrName = ServerIPOrName + SQLServerInstance;
            IsOk = TorvazaNetDB.DBWhetherExists(ServerIPOrName, DatabaseName);
            if (IsOk == true)
            {
                cn = ADOConnnectionMDF(ServerIPOrName, DatabaseName, UserName, UserPassword);

                result = cn != null;
            }
            else
            {
                Condition = System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + @"\BackupDB\绿宇皇化妆品.mdf")
                    && System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + @"\BackupDB\绿宇皇化妆品_log.ldf");
                if (Condition == true)
                {
                    // The attach uses a fixed database name, while the connection below uses
                    // DatabaseName. The two must match for the connect to reach the attached
                    // database.
                    Condition = TorvazaNetDB.AttachDBFile(System.Environment.CurrentDirectory + @"\BackupDB\绿宇皇化妆品.mdf", ServerIPOrName, "绿宇皇化妆品");
                    if (Condition == true)
                    {
                        cn = ADOConnnectionMDF(ServerIPOrName, DatabaseName, UserName, UserPassword);
                        result = cn != null;
                    }
                    else
                    {
                        MessageBox.Show("文件夹里没有，请拷贝化妆品管理备份文件到用户计算机！" + System.Environment.NewLine + " 谢谢您的合作！", "附加数据库提示", MessageBoxButtons.OK);
                        result = false;
                    }
                }
                else
                {
                    // The restore runs without checking a result, so success is judged only by
                    // whether the following connect returns a connection.
                    TheFolder = new DirectoryInfo(System.Environment.CurrentDirectory);
                    TorvazaNetDB.RestoreMoveDBAsNewDB(ServerIPOrName, "", "", TheFolder.ToString() + @"\BackupDB\绿宇皇化妆品3.mdf", "绿宇皇化妆品", TheFolder.ToString());
                    cn = ADOConnnectionMDF(ServerIPOrName, DatabaseName, UserName, UserPassword);
                    result = cn != null;
                }
            }
            return result;
        }

        /// <summary>
        /// Requires exactly one of serverName or serverIP to be non-empty. That value is joined
        /// with SQLServerInstance, and cn is connected to DatabaseName. For example, serverName
        /// "SRV1" with serverIP "" connects to SRV1 followed by the instance suffix. Both empty or
        /// both filled shows a message and returns false. Null counts as non-empty here.
        /// </summary>
        public bool ClientConnectDB(string serverName, string serverIP)
        {
            bool ReturnArg;
            if (serverName == "" && serverIP == "")
            {
                Interaction.MsgBox("请在使用前输入服务器的公认的ip地址或者其计算机名,此化妆品管理软件需要配合服务端远程数据库来使用", MsgBoxStyle.OkOnly, "提示信息");
                ReturnArg = false;
            }
            else if (serverIP == "" && serverName != "")
            {
                cn = ADOConnnectionMDF(serverName + SQLServerInstance, DatabaseName, UserName, UserPassword);
                ReturnArg = cn != null;
            }
            else if (serverName == "" && serverIP != "")
            {
                cn = ADOConnnectionMDF(serverIP + SQLServerInstance, DatabaseName, UserName, UserPassword);
                ReturnArg = cn != null;
            }
            else
            {
                Interaction.MsgBox("服务器计算机名和ip地址请只输入其中一项!", MsgBoxStyle.OkOnly, "提示信息");
                ReturnArg = false;
            }

            return ReturnArg;
        }

        /// <summary>
        /// Copies every row of the ADO recordset into a new DataSet under a table named "table1"
        /// through OleDbDataAdapter.Fill, which accepts an ADO Recordset as its source.
        /// </summary>
        public static DataSet ADORstToDataSet(ADODB.Recordset rst)
        {
            System.Data.OleDb.OleDbDataAdapter OleDbDataAp;
            System.Data.DataSet dd;
            OleDbDataAp = new System.Data.OleDb.OleDbDataAdapter();
            dd = new System.Data.DataSet();
            OleDbDataAp.Fill(dd, rst, "table1");
            return dd;
        }

        /// <summary>
        /// Same copy as ADORstToDataSet, but into a standalone DataTable.
        /// </summary>
        public static System.Data.DataTable ADORstToDataTable(ADODB.Recordset rst)
        {
            System.Data.OleDb.OleDbDataAdapter OleDbDataAp;
            System.Data.DataTable dd;
            OleDbDataAp = new System.Data.OleDb.OleDbDataAdapter();
            dd = new System.Data.DataTable();
            OleDbDataAp.Fill(dd, rst);
            return dd;
        }

        /// <summary>
        /// Returns the primary-key columns of 表名, ordered by column position, each preceded by a
        /// comma, for example ",Id,Line". An empty string means no key rows. The query runs on a
        /// new connection through ExecuteAdoSql with the given server and login.
        /// </summary>
        public static string 取得表字段名串(string 服务器名, string 数据库名, string 用户名, string 密码, string 表名)
        {
            TorvazaDataBaseApplication db;
            string s;
            string sql;
            ADODB.Recordset fs = null;
            db = new TorvazaDataBaseApplication();
            s = "";
            sql = "SELECT c.name\r\n                               FROM     sysindexes AS A INNER JOIN\r\n                                         sysindexkeys AS B ON A.indid = B.indid AND A.id = B.id INNER JOIN\r\n                                         syscolumns AS C ON A.id = C.id AND B.colid = C.colid AND B.colorder = C.colorder\r\n                                  WHERE  (A.id = object_id(N'{0}')) AND (objectproperty(A.id, N'IsUserTable') = 1) AND (A.status&16)<>0\r\n                                  order by  c.colorder";
            // The format placeholder receives the table name with quotes doubled, so it stays
            // inside the N'...' literal.
            sql = string.Format(sql, (表名 ?? "").Replace("'", "''"));
            fs = (ADODB.Recordset)ExecuteAdoSql(db, sql, 服务器名, 数据库名, 用户名, 密码);
            if (fs.RecordCount > 0)
            {
                fs.MoveFirst();
                while (fs.EOF == false)
                {
                    s = s + "," + fs.Fields["name"].Value.ToString().Trim();
                    fs.MoveNext();
                }
            }

            return s;
        }

        /// <summary>
        /// Returns every user table name, each preceded by a comma, for example ",A,B". An empty
        /// string means no tables. The query runs through ExecuteAdoSql with the given server and
        /// login.
        /// </summary>
        public static string 取得库表名串(string 服务器名, string 数据库名, string 用户名, string 密码)
        {
            ADODB.Recordset Rs = null;
            string RetS;
            string sql;
            TorvazaDataBaseApplication TorvazaNetDB;
            TorvazaNetDB = new TorvazaDataBaseApplication();
            RetS = "";
            sql= @"select name from sysobjects where xtype='u' and status >0";
            Rs = (ADODB.Recordset)ExecuteAdoSql(TorvazaNetDB, sql, 服务器名, 数据库名, 用户名, 密码);
            if (Rs.RecordCount > 0)
            {
                Rs.MoveFirst();
                while (Rs.EOF == false)
                {
                    RetS = RetS + "," + Rs.Fields["name"].Value.ToString().Trim();
                    Rs.MoveNext();
                }
            }

            return RetS;
        }

        /// <summary>
        /// Splits the result of 取得库表名串 on commas and drops empty entries, so the leading comma
        /// gives no blank element. For example, ",A,B" becomes ["A","B"], and "" becomes an empty
        /// array.
        /// </summary>
        public static string[] 取得库表名数组(string 服务器名, string 数据库名, string 用户名, string 密码)
        {
            string s;
            char[] delim;
            string[] aa;
            s = 取得库表名串(服务器名, 数据库名, 用户名, 密码);
            delim = new char[] { ',' };
            aa = s.Split(delim, StringSplitOptions.RemoveEmptyEntries);
            return aa;
        }
        /// <summary>
        /// Builds a SqlClient connection string with Windows integrated security and multiple
        /// active result sets for the given server and database, then delegates to the string
        /// overload. Any user name or password fields are not used here.
        /// </summary>
        public System.Data.DataTable GetDataTable(string sql, string 服务器名, string 数据库名)
        {
            string 连接串;
            System.Data.DataTable dtbl;
            连接串 = "Data Source={0};Initial Catalog={1};Integrated Security=True;MultipleActiveResultSets=True";
            连接串 = string.Format(连接串, 服务器名, 数据库名);
            dtbl = GetDataTable(sql, 连接串);

            return dtbl;
        }
        /// <summary>
        /// Fills a new DataTable from sql. The adapter opens and closes the connection itself
        /// during Fill, so no explicit Open or Close is needed. The SqlConnection is not disposed
        /// here.
        /// </summary>
        public System.Data.DataTable GetDataTable(string sql, string 连接串)
        {
            SqlConnection sqlCon;
            System.Data.SqlClient.SqlDataAdapter sqlAda;
            System.Data.DataTable dtbl;
            sqlCon = new System.Data.SqlClient.SqlConnection(连接串);
            sqlAda = new System.Data.SqlClient.SqlDataAdapter(sql, sqlCon);
            dtbl = new System.Data.DataTable();
            FillDataTable(sqlAda, dtbl);

            return dtbl;
        }

        /// <summary>
        /// Runs sql through the integrated-security GetDataTable overload, binds the resulting
        /// table to the grid's DataSource, and returns the same table.
        /// </summary>
        public System.Data.DataTable DataGridView显示查询结果(string sql, string 服务器名, string 数据库名, System.Windows.Forms.DataGridView dGv)
        {
            System.Data.DataTable dtbl;
            dtbl = GetDataTable(sql, 服务器名, 数据库名);
            SetDataSource(dGv, dtbl);

            return dtbl;
        }

        /// <summary>
        /// The internal static methods from here on are thin wrappers that cast their object
        /// arguments to the expected ADO, COM, WinForms or string types and forward one call. A
        /// wrong runtime type throws InvalidCastException before the underlying call runs.
        /// </summary>
        internal static bool CheckDatabaseExistsAt(object dataBase, object serverName, object databaseName, int row)
        {
            return ((TorvazaDataBaseApplication)dataBase).DBWhetherExists((string)serverName, (string)databaseName, row);
        }
        internal static object ConcatArray(object parts)
        {
            return string.Concat((string[])parts);
        }
        /// <summary>
        /// Forwards to ADODB Connection.Open. An options value of -1 leaves the open options
        /// unspecified, as in the connect methods above.
        /// </summary>
        internal static void OpenConnection(object connection, object connectionString, object userId, object password, int options)
        {
            ((ADODB._Connection)connection).Open((string)connectionString, (string)userId, (string)password, options);
        }
        internal static void SetCursorLocation(object connection, ADODB.CursorLocationEnum location)
        {
            ((ADODB._Connection)connection).CursorLocation = location;
        }
        internal static object GetApplicationInfo(object application)
        {
            return ((Microsoft.VisualBasic.ApplicationServices.ApplicationBase)application).Info;
        }
        internal static object GetDirectoryPath(object info)
        {
            return ((Microsoft.VisualBasic.ApplicationServices.AssemblyInfo)info).DirectoryPath;
        }
        internal static object Concat2(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }
        internal static object GetEnvironmentCurrentDirectory()
        {
            return System.Environment.CurrentDirectory;
        }
        internal static bool CallAttachDBFile(object dataBase, object filePath, object serverName, object databaseName)
        {
            return ((TorvazaDataBaseApplication)dataBase).AttachDBFile((string)filePath, (string)serverName, (string)databaseName);
        }
        internal static DialogResult ShowMessageWithButtons(object text, object caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show((string)text, (string)caption, buttons);
        }
        internal static void ExitProcess(int exitCode)
        {
            System.Environment.Exit(exitCode);
        }
        internal static void CallRestoreMoveDBAsNewDB(object dataBase, object first, object second, object third, object fourth, object fifth, object sixth)
        {
            ((TorvazaDataBaseApplication)dataBase).RestoreMoveDBAsNewDB((string)first, (string)second, (string)third, (string)fourth, (string)fifth, (string)sixth);
        }
        internal static object Concat4(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }
        internal static void OpenRecordset(object recordset, object source, object connection, ADODB.CursorTypeEnum cursorType, ADODB.LockTypeEnum lockType, int options)
        {
            ((ADODB._Recordset)recordset).Open(source, connection, cursorType, lockType, options);
        }
        internal static DialogResult ShowMessage(object text)
        {
            return System.Windows.Forms.MessageBox.Show((string)text);
        }
        /// <summary>
        /// Reads a registry value by its full path through the WSH shell. The path format matches
        /// LdREGRoot plus a value name.
        /// </summary>
        internal static object ReadRegistry(object shell, object name)
        {
            return ((IWshRuntimeLibrary.IWshShell3)shell).RegRead((string)name);
        }
        internal static DialogResult ShowMessageWithCaption(object text, object caption)
        {
            return System.Windows.Forms.MessageBox.Show((string)text, (string)caption);
        }
        internal static object GetFields(object recordset)
        {
            return ((ADODB._Recordset)recordset).Fields;
        }
        internal static object GetField(object fields, object index)
        {
            return ((ADODB.Fields)fields)[index];
        }
        internal static object GetFieldValue(object field)
        {
            return ((ADODB.Field)field).Value;
        }
        internal static bool IsDbNull(object value)
        {
            return Microsoft.VisualBasic.Information.IsDBNull(value);
        }
        internal static int ToInt32(object value)
        {
            return System.Convert.ToInt32(value);
        }
        internal static int GetRecordCount(object recordset)
        {
            return ((ADODB._Recordset)recordset).RecordCount;
        }
        internal static double ParseDouble(object text)
        {
            return double.Parse((string)text);
        }
        internal static Microsoft.VisualBasic.MsgBoxResult ShowMsgBox(object prompt, Microsoft.VisualBasic.MsgBoxStyle style, object title)
        {
            return Microsoft.VisualBasic.Interaction.MsgBox(prompt, style, title);
        }
        /// <summary>
        /// Ends the running application through the Visual Basic runtime. GetEmployeeNumber calls
        /// it when a lookup matches more than one row.
        /// </summary>
        internal static void EndApplication()
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
        }
        internal static object Concat3(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }
        internal static void MoveFirst(object recordset)
        {
            ((ADODB._Recordset)recordset).MoveFirst();
        }
        internal static void MoveNext(object recordset)
        {
            ((ADODB._Recordset)recordset).MoveNext();
        }
        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }
        internal static object RemoveFrom(object text, int startIndex)
        {
            return ((string)text).Remove(startIndex);
        }
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }
        internal static bool IsEof(object recordset)
        {
            return ((ADODB._Recordset)recordset).EOF;
        }
        internal static void CloseRecordset(object recordset)
        {
            ((ADODB._Recordset)recordset).Close();
        }
        internal static object SplitString(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }
        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }
        internal static int GetFieldCount(object fields)
        {
            return ((ADODB.Fields)fields).Count;
        }
        internal static object GetFieldName(object field)
        {
            return ((ADODB.Field)field).Name;
        }
        /// <summary>
        /// A path ending in a backslash deletes a key, while one without deletes a single value, as
        /// AskAttachDatabase relies on.
        /// </summary>
        internal static void DeleteRegistry(object shell, object name)
        {
            ((IWshRuntimeLibrary.IWshShell3)shell).RegDelete((string)name);
        }
        internal static void CloseConnection(object connection)
        {
            ((ADODB._Connection)connection).Close();
        }
        internal static bool CheckDatabaseExists(object dataBase, object serverName, object databaseName)
        {
            return ((TorvazaDataBaseApplication)dataBase).DBWhetherExists((string)serverName, (string)databaseName);
        }
        internal static object GetCurrentDirectory()
        {
            return System.IO.Directory.GetCurrentDirectory();
        }
        internal static bool StringNotEquals(object first, object second)
        {
            return (string)first != (string)second;
        }
        /// <summary>
        /// Returns the number of rows added to the DataSet from the ADO recordset.
        /// </summary>
        internal static int FillDataSet(object adapter, object dataSet, object recordset, object tableName)
        {
            return ((System.Data.OleDb.OleDbDataAdapter)adapter).Fill((System.Data.DataSet)dataSet, recordset, (string)tableName);
        }
        internal static int FillDataTableFromRecordset(object adapter, object dataTable, object recordset)
        {
            return ((System.Data.OleDb.OleDbDataAdapter)adapter).Fill((System.Data.DataTable)dataTable, recordset);
        }
        internal static object Format1(object format, object argument)
        {
            return string.Format((string)format, argument);
        }
        /// <summary>
        /// Runs sql on a connection built from the given server, database and login through the
        /// helper's ADO执行SQL语句. Callers cast the returned object to ADODB.Recordset.
        /// </summary>
        internal static object ExecuteAdoSql(object dataBase, object sql, object serverName, object databaseName, object userName, object password)
        {
            return ((TorvazaDataBaseApplication)dataBase).ADO执行SQL语句((string)sql, (string)serverName, (string)databaseName, (string)userName, (string)password);
        }
        internal static object GetTableNamesString(object serverName, object databaseName, object userName, object password)
        {
            return 取得库表名串((string)serverName, (string)databaseName, (string)userName, (string)password);
        }
        internal static object SplitRemoveEmpty(object text, object separators, System.StringSplitOptions options)
        {
            return ((string)text).Split((char[])separators, options);
        }
        internal static object Format2(object format, object first, object second)
        {
            return string.Format((string)format, first, second);
        }
        /// <summary>
        /// Used by GetDataTable. It returns the number of rows the adapter added.
        /// </summary>
        internal static int FillDataTable(object adapter, object dataTable)
        {
            return ((System.Data.Common.DbDataAdapter)adapter).Fill((System.Data.DataTable)dataTable);
        }
        /// <summary>
        /// Assigns the grid's DataSource. DataGridView显示查询结果 uses it to bind a query result.
        /// </summary>
        internal static void SetDataSource(object grid, object dataSource)
        {
            ((System.Windows.Forms.DataGridView)grid).DataSource = dataSource;
        }
    }
}
