using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Torvaza.Stubs;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>Databases of the SQL stand-ins' data folder, made and read with SQLite directly.</summary>
    internal static class SqliteDb
    {
        public static string Make(string db, string sql)
        {
            File.Delete(StandInData.FileFor(db));
            using (var c = StandInData.Open(db)) new SqliteCommand(sql, c).ExecuteNonQuery();
            return db;
        }

        public static long Count(string db, string table)
        {
            using (var c = StandInData.Open(db)) return (long)new SqliteCommand("select count(*) from [" + table + "]", c).ExecuteScalar();
        }
    }

    public class AdoTests : IDisposable
    {
        const string Db = "h3_ado";
        readonly TorvazaADODBApplication app = new TorvazaADODBApplication("localhost", Db, "sa", "pw");

        public AdoTests()
        {
            SqliteDb.Make(Db, "create table 员工(编号 integer, 姓名 text, 工资 real);"
                + "insert into 员工 values(3, '张三', 4500.5), (7, '李四', null), (5, '王五', 3000);"
                + "create table 空表(序号 integer); create table 考勤(日期 text, 编号 integer, 时数 real, primary key(编号, 日期));");
            app.cn = app.ADOConnnectionMDF("localhost", Db, "sa", "pw");
        }

        public void Dispose()
        {
            app.cn.Close();
            File.Delete(StandInData.FileFor(Db));
        }

        [Fact] // D4: queries through ADO on the connection to a named database
        public void Queries_ReadAndDeleteRows()
        {
            Assert.Equal(7, app.GetOneMaxInteger("员工", "编号"));
            Assert.Equal(0, app.GetOneMaxInteger("空表", "序号")); // MAX over no rows is NULL
            Assert.Equal(5, app.GetEmployeeNumber("编号", "员工", "where 姓名 = '王五'"));
            Assert.Equal(-1, app.GetEmployeeNumber("编号", "员工", "where 姓名 = '赵六'"));
            Assert.Equal(new[] { 3, 15, 7500.5 }, app.SolveConverges("select count(*), sum(编号), sum(工资) from 员工", app.cn).Select(Convert.ToDouble));

            ADODB.Recordset rs = app.GetADORecordset(app.cn, "select 编号, 工资 from 员工 order by 编号");
            Assert.Equal(3, rs.RecordCount);
            var seen = "";
            for (rs.MoveFirst(); !rs.EOF; rs.MoveNext()) seen += rs.Fields["编号"].Value + ":" + rs.Fields[1].Value + ";";
            Assert.Equal("3:4500.5;5:3000;7:;", seen);

            Assert.True(app.RsTableDelete("员工"));
            Assert.Equal(0, SqliteDb.Count(Db, "员工"));
        }

        [Fact] // D4: table names from sysobjects (xtype 'u' meets 'U'); primary-key columns in column order from sysindexes,
               // none for a table without one or a name that is no table; sp_MShelpcolumns' fields for each table
        public void Schema_TableNamesAndKeys()
        {
            Assert.Equal(new[] { "员工|", "空表|", "考勤|日期,编号" }, app.GetDBAllKeys(app.cn).OrderBy(s => s));
            Assert.Equal("日期,编号", app.KeyWordsFromDB(app.cn, "考勤"));
            Assert.Equal("", app.GetTableKeyWord(app.cn, "无此表"));
            Assert.Equal(",日期,编号", TorvazaADODBApplication.取得表字段名串("localhost", Db, "sa", "pw", "考勤"));
            Assert.Equal(new[] { "员工", "空表", "考勤" }, TorvazaADODBApplication.取得库表名数组("localhost", Db, "sa", "pw").OrderBy(s => s));
            // Slips: the procedure's column headings were listed for every table, and the instance's own connection was read
            string nl = Environment.NewLine, fields = "    表名";
            Assert.Equal(nl + "员工" + fields + "编号,姓名,工资," + nl + nl + "空表" + fields + "序号," + nl + nl + "考勤" + fields + "日期,编号,时数," + nl,
                new TorvazaADODBApplication().NamesOfDBTablesAndFields(app.cn));
        }

        [Fact] // D4: Jet's Data Source names a file, opened as SQLite
        public void ADOConnnectionMDB_OpensTheFileAtThePath()
        {
            string path = Path.Combine(Ui.TempDir(), "账簿.mdb");
            using (var c = StandInData.OpenFile(path)) new SqliteCommand("create table 账(金额 real); insert into 账 values(1.5), (2)", c).ExecuteNonQuery();
            ADODB.Connection cn = app.ADOConnnectionMDB(path);
            Assert.Equal(path, cn.Properties["Data Source"].Value);
            Assert.Equal(new[] { 3.5 }, app.SolveConverges("select sum(金额) from 账", cn).Select(Convert.ToDouble));
        }

        [Fact] // D4: ConnectDB finds the database through LINQ's check and connects by ADO
        public void ConnectDB_Connects()
        {
            var server = new TorvazaADODBApplication(SqlStandIn.Server, "", "", Db, "sa", "pw");
            int connected = -2;
            Assert.Empty(SqlStandIn.Dialogs(() => connected = server.ConnectDB()));
            Assert.Equal(1, connected);
            Assert.Equal(Db, server.cn.DefaultDatabase);
            server.cn.Close();
        }

        [Theory] // D4: without the database, ConnectDB restores BackupDB\绿宇皇化妆品3.mdf into the current folder, or attaches the
                 // .mdf/.ldf files there (master has no sysdiagrams); with neither, the restore fails and no connection is had, so it
                 // asks once: Yes checks sysdatabases on master and forgets the connection settings, No gives up
        [InlineData("3.mdf", DialogResult.Yes, 1, 0)]
        [InlineData(".mdf", DialogResult.Yes, 1, 1)]
        [InlineData("", DialogResult.Yes, 0, 4)]
        [InlineData("", DialogResult.No, -1, 5)]
        public void ConnectDB_RestoresOrAttaches(string file, DialogResult answer, int result, int dialogs)
        {
            const string Shop = "绿宇皇化妆品";
            string dir = Ui.TempDir(), saved = Environment.CurrentDirectory, root = @"HKEY_CURRENT_USER\SOFTWARE\Torvaza\ConnectDB";
            Directory.CreateDirectory(Path.Combine(dir, "BackupDB"));
            SqlStandIn.Exec("master", "drop table if exists sysdiagrams");
            SqlStandIn.Drop(Shop);
            if (file != "") new TorvazaDataBaseApplication().BackupDB(Db, Path.Combine(dir, "BackupDB", Shop + file), SqlStandIn.For("master"));
            if (file == ".mdf") File.WriteAllText(Path.Combine(dir, "BackupDB", Shop + "_log.ldf"), "");
            var server = new TorvazaADODBApplication(SqlStandIn.Server, "", root, Shop, "sa", "pw");
            server.BulitDBLDCmmEDWriteRegedit(SqlStandIn.Server, Shop, "sa", "pw");
            int connected = -2;
            Environment.CurrentDirectory = dir;
            try
            {
                var shown = SqlStandIn.Dialogs(() => connected = server.ConnectDB(), answer);
                Assert.Equal(dialogs, shown.Count);
            }
            finally { Environment.CurrentDirectory = saved; }
            Assert.Equal(result, connected);
            if (file == "3.mdf") Assert.Equal(Path.Combine(dir, Shop + "_Data.mdf"), new TorvazaDataBaseApplication().DBNameToFullPath(Shop, SqlStandIn.For("master")));
            Assert.Equal(result == 0, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Torvaza\ConnectDB") == null);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Torvaza\ConnectDB", false);
        }

        [Theory] // D4: a client connects by the server's name or by its address, the instance appended
        [InlineData("服务器", "", "服务器\\绿宇皇化妆品")]
        [InlineData("", "127.0.0.1", "127.0.0.1\\绿宇皇化妆品")]
        public void ClientConnectDB_ByNameOrAddress(string name, string ip, string source)
        {
            var client = new TorvazaADODBApplication("", Db, "sa", "pw");
            Assert.True(client.ClientConnectDB(name, ip));
            Assert.Equal(Db, client.cn.DefaultDatabase);
            Assert.Equal(source, client.cn.Properties["Data Source"].Value);
            client.cn.Close();
        }

        [Fact] // D4: a database the server does not hold gives no connection, and the client is told so
        public void ClientConnectDB_MissingDatabase()
        {
            var client = new TorvazaADODBApplication("", "h3_无此库", "sa", "pw");
            bool connected = true;
            Assert.Contains("无法建立", Assert.Single(SqlStandIn.Dialogs(() => connected = client.ClientConnectDB("服务器", ""))));
            Assert.False(connected);
        }
    }
}
