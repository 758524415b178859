using System;
using System.IO;
using System.Runtime.InteropServices;
using Torvaza.Stubs;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>D2's SQLDMO jobs over a database of the stand-ins' data folder.</summary>
    public class SqlDmoTests : IDisposable
    {
        const string Db = "h3_dmo";
        const string Create点 = "CREATE TABLE 点(点号 text, x real, y real)";
        const string Index点 = "CREATE INDEX 点_号 on 点(点号)";
        const string Create线 = "CREATE TABLE 线(id integer primary key autoincrement, 起点 text)";
        readonly TorvazaDataBaseApplication dba = new TorvazaDataBaseApplication();
        readonly string dir = Ui.TempDir();

        public SqlDmoTests()
        {
            // AUTOINCREMENT makes SQLite add its own table sqlite_sequence(name, seq): a system table
            SqliteDb.Make(Db, Create点 + ";" + Index点 + ";" + Create线 + "; insert into 点 values('A', 1, 2); insert into 线(起点) values('A');");
        }

        public void Dispose()
        {
            File.Delete(StandInData.FileFor(Db));
        }

        [Theory] // D2: whether a database exists, through SQLDMO
        [InlineData(Db, true)]
        [InlineData("h3_无此库", false)]
        public void DBWhetherExists_ThroughSqlDmo(string db, bool exists)
        {
            Assert.Equal(exists, dba.DBWhetherExists("localhost", "sa", "pw", db));
        }

        [Fact] // D2: the database's script, then each user table's CREATE statements; the system table left out
        public void SQLScriptSaveToFile_WritesBothFiles()
        {
            string file = Path.Combine(dir, "库.sql");
            dba.SQLScriptSaveToFile("localhost", "sa", "pw", Db, file);
            string script = "CREATE DATABASE [h3_dmo]\r\nGO\r\n\r\nUSE [h3_dmo]\r\nGO\r\n"
                + Create点 + ";\r\nGO\r\n" + Index点 + ";\r\nGO\r\n" + Create线 + ";\r\nGO\r\n";
            Assert.Equal(script, File.ReadAllText(file + "_GO"));
            Assert.Equal(script.Replace("GO\r\n", "\n"), File.ReadAllText(file));
            Assert.ThrowsAny<COMException>(() => dba.SQLScriptSaveToFile("localhost", "sa", "pw", "h3_无此库", file));
        }

        [Fact] // D2: every table, system ones too, with its columns in order
        public void OutDBTablesNameAndFieldsName_ListsTablesAndColumns()
        {
            string file = Path.Combine(dir, "表.txt");
            dba.OutDBTablesNameAndFieldsName("localhost", "sa", "pw", Db, file);
            Assert.Equal("\n\n【点】点号,x,y,\n【线】id,起点,\n【sqlite_sequence】name,seq,", File.ReadAllText(file));
        }

        [Fact] // D2: each user table's rows that hold the keyword, read by three-part names on a master connection
        public void OutDBTablesIncludeKeyword_RowsWithTheKeyword()
        {
            string file = Path.Combine(dir, "含.txt");
            Assert.Empty(SqlStandIn.Dialogs(() => dba.OutDBTablesIncludeKeyword(SqlStandIn.Server, "sa", "pw", Db, file, false, "A")));
            Assert.Equal("\n\n【点】点号,x,y,A,1,2,\n\n【线】id,起点,1,A,\n", File.ReadAllText(file));
        }

        [Theory] // D2: every table but the excluded ones is emptied; system tables too when none is excluded
        [InlineData("'点'", 1, 0, 1)]
        [InlineData("", 0, 0, 0)]
        public void DeleteTablesAllRecord_AllButTheExcluded(string excluded, long 点, long 线, long sequence)
        {
            Assert.Empty(SqlStandIn.Dialogs(() => dba.DeleteTablesAllRecord(SqlStandIn.Server, "sa", "pw", Db, excluded)));
            Assert.Equal(new[] { 点, 线, sequence }, new[] { SqliteDb.Count(Db, "点"), SqliteDb.Count(Db, "线"), SqliteDb.Count(Db, "sqlite_sequence") });
        }
    }
}
