using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// D2 administration through the SQL Server stand-in: each job's statement reaches the server,
    /// and as BACKUP/RESTORE/DROP DATABASE, sysdatabases and DATABASEPROPERTYEX are SQL Server's
    /// own, the server's answer is an error, which each job's own error path handles.
    /// </summary>
    public class SqlJobsTests
    {
        const string Db = "sqladmin";
        readonly string master = SqlStandIn.For("master");
        readonly TorvazaDataBaseApplication app = new TorvazaDataBaseApplication();

        public SqlJobsTests()
        {
            SqlStandIn.Exec(Db, "create table if not exists 成果(点号 nvarchar(20))");
        }

        [Fact] // BackupDB: the server's rejection is shown by ExecuteOneSQLString; no backup file
        public void BackupDB_服务器拒绝BACKUP()
        {
            string bak = Path.Combine(Path.GetTempPath(), "sqladmin.bak");
            File.Delete(bak);
            var shown = SqlStandIn.Dialogs(() => app.BackupDB(Db, bak, master));
            Assert.Contains("BACKUP DATABASE [sqladmin] TO DISK = '" + bak + "' WITH FORMAT", Assert.Single(shown));
            Assert.Contains("near \"BACKUP\": syntax error", shown[0]);
            Assert.False(File.Exists(bak));
        }

        [Theory] // RestoreDB: an existing database is asked about first (No aborts, Yes restores)
        [InlineData(Db, DialogResult.No, false)]
        [InlineData(Db, DialogResult.Yes, true)]
        [InlineData("无此库", DialogResult.None, true)]
        public void RestoreDB_先问再RESTORE(string db, DialogResult answer, bool restored)
        {
            var shown = SqlStandIn.Dialogs(() => app.RestoreDB(SqlStandIn.Server, "sa", "x", "/tmp/无.bak", db, master), answer);
            Assert.Equal(db == Db ? (restored ? 2 : 1) : 1, shown.Count);
            if (db == Db) Assert.StartsWith("数据库存在|", shown[0]);
            if (restored) Assert.Contains("near \"RESTORE\": syntax error", shown[shown.Count - 1]);
        }

        [Fact] // DropDB: the rejection is shown by ExecuteOneSQLString, not by DropDB's own catch
        public void DropDB_服务器拒绝()
        {
            var shown = SqlStandIn.Dialogs(() => app.DropDB(SqlStandIn.Server, "sa", "x", Db, master));
            Assert.Contains("DROP DATABASE [sqladmin]", Assert.Single(shown));
            Assert.Contains("near \"DATABASE\": syntax error", shown[0]);
        }

        [Fact] // DBNameToFullPath has no catch: sysdatabases' error reaches the caller, and DetachDB stops before the detach
        public void DBNameToFullPath_DetachDB_错误到调用者()
        {
            Assert.Contains("near \".\": syntax error", Assert.Throws<SqlException>(() => app.DBNameToFullPath(Db, master)).Message);
            Assert.Empty(SqlStandIn.Dialogs(() => Assert.Throws<SqlException>(() => app.DetachDB(SqlStandIn.Server, "sa", "x", Db, master))));
        }

        [Fact] // DBStates: DATABASEPROPERTYEX is SQL Server's own; the error reaches the caller
        public void DBStates_错误到调用者()
        {
            var e = Assert.Throws<SqlException>(() => app.DBStates(Db, master));
            Assert.Contains("no such function: DATABASEPROPERTYEX", e.Message);
        }
    }
}
