using System;
using System.IO;
using System.Linq;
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
                + "create table 空表(序号 integer);");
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

        [Fact] // D4: table names from sysobjects (xtype 'u' meets 'U'); keys need SQL Server's sysindexes
        public void Schema_TableNamesAndKeys()
        {
            Assert.Equal(new[] { "员工|", "空表|" }, app.GetDBAllKeys(app.cn).OrderBy(s => s));
            Assert.Equal("", app.KeyWordsFromDB(app.cn, "员工"));
            Assert.Equal(new[] { "员工", "空表" }, TorvazaADODBApplication.取得库表名数组("localhost", Db, "sa", "pw").OrderBy(s => s));
            // sp_MShelpcolumns is SQL Server's own: the stand-in answers it with an error
            Assert.ThrowsAny<SqliteException>(() => app.NamesOfDBTablesAndFields(app.cn));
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

        [Fact] // D4: the LINQ check does not find the database on the stand-in, so ConnectDB restores the backup
               // (RESTORE is SQL Server's own: the server's error is shown), then connects by ADO
        public void ConnectDB_RestoresThenConnects()
        {
            var server = new TorvazaADODBApplication(SqlStandIn.Server, "", "", Db, "sa", "pw");
            int connected = -2;
            var shown = SqlStandIn.Dialogs(() => connected = server.ConnectDB());
            Assert.Equal(1, connected);
            Assert.Contains("RESTORE DATABASE [绿宇皇化妆品]", Assert.Single(shown));
            Assert.Equal(Db, server.cn.DefaultDatabase);
            server.cn.Close();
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
    }
}
