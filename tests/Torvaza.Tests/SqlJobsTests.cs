/*
 * Tests the server administration jobs of TorvazaDataBaseApplication (backup, restore, drop,
 * detach, attach, build and existence checks) against the server that SqlStandIn reaches. The
 * constructor rebuilds table 成果 in sqladmin with BM1 45.5 and BM2 47.25, so each test starts from
 * those two rows. Jobs run inside SqlStandIn.Dialogs, which answers each message box and returns
 * it as "caption|text". The tests then assert both the dialogs shown and the rows left behind.
 * Tests share the folder dir and server databases, so some drop leftovers first.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>D2 administration through the SQL Server stand-in: each job's statements do their work there.</summary>
    public class SqlJobsTests
    {
        const string Db = "sqladmin";
        /// <summary>
        /// A SQL-login connection string to master, handed to jobs that work at server level;
        /// server is only the data source part.
        /// </summary>
        readonly string master = SqlStandIn.For("master");
        readonly string server = SqlStandIn.Server;
        readonly string dir = Ui.TempDir();
        readonly TorvazaDataBaseApplication app = new TorvazaDataBaseApplication();

        public SqlJobsTests()
        {
            SqlStandIn.Exec(Db, "drop table if exists 成果; create table 成果(点号 nvarchar(20) primary key, 高程 float); insert into 成果 values('BM1', 45.5), ('BM2', 47.25)");
        }

        /// <summary>
        /// Rows come back as "点号|高程" sorted by 点号, e.g. "BM1|45.5", so comparisons do not depend on
        /// insert order.
        /// </summary>
        string[] 成果(string db) => SqlStandIn.Rows(db, "select 点号, 高程 from 成果 order by 点号").ToArray();

        [Fact] // BackupDB writes the backup; RestoreDB asks over an existing database (No keeps it, Yes restores); after DropDB it restores without asking
        public void BackupDB_RestoreDB_DropDB()
        {
            string bak = Path.Combine(dir, "sqladmin.bak");
            Assert.Empty(SqlStandIn.Dialogs(() => app.BackupDB(Db, bak, master)));
            // Deleting BM2 after the backup makes the restore visible: answering No leaves only
            // BM1, and Yes brings BM2 back.
            SqlStandIn.Exec(Db, "delete from 成果 where 点号 = 'BM2'");
            Assert.StartsWith("数据库存在|", Assert.Single(SqlStandIn.Dialogs(() => app.RestoreDB(server, "sa", "x", bak, Db, master), DialogResult.No)));
            Assert.Equal(new[] { "BM1|45.5" }, 成果(Db));
            Assert.Single(SqlStandIn.Dialogs(() => app.RestoreDB(server, "sa", "x", bak, Db, master), DialogResult.Yes));
            Assert.Equal(new[] { "BM1|45.5", "BM2|47.25" }, 成果(Db));

            // The file path is read while the database still exists, so the test can later check
            // that DropDB removed the file.
            string file = app.DBNameToFullPath(Db, master);
            Assert.Empty(SqlStandIn.Dialogs(() => app.DropDB(server, "sa", "x", Db, master)));
            Assert.False(app.DBWhetherExists(server, "sa", "x", Db));
            Assert.False(File.Exists(file));
            // With the database gone, RestoreDB has nothing to overwrite and shows no dialog.
            Assert.Empty(SqlStandIn.Dialogs(() => app.RestoreDB(server, "sa", "x", bak, Db, master)));
            Assert.Equal(new[] { "BM1|45.5", "BM2|47.25" }, 成果(Db));
            Assert.Equal(file, app.DBNameToFilePath(server, Db));
            // DBStates shows one dialog with an empty caption and the state as its text.
            Assert.Equal(new[] { "|ONLINE" }, SqlStandIn.Dialogs(() => app.DBStates(Db, master)));
        }

        [Fact] // RestoreMoveDBAsNewDB puts the file under the folder given, over an existing database when Yes is answered; DetachDB leaves
                // it there, AttachDBFile (master has no sysdiagrams) and 附加数据库 list it again under new names
        public void RestoreMoveDBAsNewDB_DetachDB_AttachDBFile()
        {
            string bak = Path.Combine(dir, "sqladmin.bak"), moved = "sqladmin_移", mdf = Path.Combine(dir, moved + "_Data.mdf");
            // Removes databases left by earlier runs, so the first RestoreMoveDBAsNewDB below does
            // not stop to ask.
            foreach (string db in new[] { moved, "sqladmin_附", "sqladmin_附2" }) SqlStandIn.Drop(db);
            SqlStandIn.Exec("master", "drop table if exists sysdiagrams");
            app.BackupDB(Db, bak, master);
            // Empty user and password are passed; the data file is expected at dir plus
            // "sqladmin_移_Data.mdf".
            Assert.Empty(SqlStandIn.Dialogs(() => app.RestoreMoveDBAsNewDB(server, "", "", bak, moved, dir)));
            Assert.Equal(mdf, app.DBNameToFullPath(moved, master));
            // Emptying the moved copy and restoring over it with Yes must bring its rows back
            // equal to sqladmin's.
            SqlStandIn.Exec(moved, "delete from 成果");
            Assert.StartsWith("数据库存在|", Assert.Single(SqlStandIn.Dialogs(() => app.RestoreMoveDBAsNewDB(server, "", "", bak, moved, dir), DialogResult.Yes)));
            Assert.Equal(成果(Db), 成果(moved));

            Assert.Equal(new[] { "提示|数据库" + mdf + "脱离成功" }, SqlStandIn.Dialogs(() => app.DetachDB(server, "sa", "x", moved, master)));
            // The sysdatabases overload (extra int argument) confirms the detach from the server's
            // side.
            Assert.False(app.DBWhetherExists(server, moved, 0));
            Assert.True(File.Exists(mdf));
            bool attached = false;
            Assert.Contains("数据库附加成功", Assert.Single(SqlStandIn.Dialogs(() => attached = app.AttachDBFile(mdf, server, "sqladmin_附"))));
            Assert.True(attached);
            Assert.Equal(mdf, app.DBNameToFilePath(server, "sqladmin_附"));
            Assert.Equal(new[] { "BM1|45.5", "BM2|47.25" }, 成果("sqladmin_附"));

            // Detaching sqladmin_附 frees the file again so 附加数据库 can attach it under a third name;
            // its dialogs are not checked.
            SqlStandIn.Dialogs(() => app.DetachDB(server, "sa", "x", "sqladmin_附", master));
            // The log file name is derived from the data file, e.g. sqladmin_移_Data_log.ldf, and
            // the -1 is the attach statement's non-query result.
            Assert.Equal(-1, TorvazaDataBaseApplication.附加数据库(server, "master", "sqladmin_附2", mdf, mdf.Replace(".mdf", "_log.ldf")));
            Assert.Equal(mdf, app.DBNameToFullPath("sqladmin_附2", master));
        }

        [Fact] // DBBuild runs SQLScriptSaveToFile's script as one batch: CREATE DATABASE, USE, the tables
        public void SQLScriptSaveToFile_DropDB_DBBuild()
        {
            string script = Path.Combine(dir, "sqladmin.sql");
            // The script is saved before the drop, since it is generated from the live database.
            app.SQLScriptSaveToFile(server, "sa", "x", Db, script);
            app.DropDB(server, "sa", "x", Db, master);
            Assert.True(app.DBBuild(File.ReadAllText(script), server));
            // The rebuilt table exists but holds no rows; the insert below proves it takes data.
            Assert.Empty(成果(Db));
            SqlStandIn.Exec(Db, "insert into 成果 values('BM3', 50)");
            Assert.Equal(new[] { "BM3|50" }, 成果(Db));
        }

        [Theory] // the three DBWhetherExists (SQLDMO, LINQ's USE, sysdatabases) agree
        [InlineData(Db, true)]
        [InlineData("无此库", false)]
        public void DBWhetherExists_三种方式一致(string db, bool exists)
        {
            Assert.Equal(new[] { exists, exists, exists },
                new[] { app.DBWhetherExists(server, "sa", "x", db), app.DBWhetherExists(server, db), app.DBWhetherExists(server, db, 0) });
        }

        [Fact] // what SQL Server refuses, the stand-in refuses: each job's own error path shows or passes it on
        public void 出错路径()
        {
            // Without sysdiagrams in master, AttachDBFile's failure below comes from the missing
            // file.
            SqlStandIn.Exec("master", "drop table if exists sysdiagrams");
            string missing = Path.Combine(dir, "无.bak"), mdf = Path.Combine(dir, "无.mdf");
            Assert.Contains("Database '无此库' does not exist", Assert.Single(SqlStandIn.Dialogs(() => app.BackupDB("无此库", missing, master))));
            Assert.Contains("Cannot open backup device '" + missing + "'", Assert.Single(SqlStandIn.Dialogs(() => app.RestoreDB(server, "sa", "x", missing, "无此库", master))));
            Assert.Contains("Cannot drop the database '无此库'", Assert.Single(SqlStandIn.Dialogs(() => app.DropDB(server, "sa", "x", "无此库", master))));
            // For a missing database DetachDB lets IndexOutOfRangeException out instead of showing
            // a message.
            Assert.Throws<IndexOutOfRangeException>(() => app.DetachDB(server, "sa", "x", "无此库", master));
            Assert.Equal(new[] { "|" }, SqlStandIn.Dialogs(() => app.DBStates("无此库", master)));

            bool attached = true;
            var shown = SqlStandIn.Dialogs(() => attached = app.AttachDBFile(mdf, server, "无此库"));
            Assert.False(attached);
            Assert.Contains("Unable to open the physical file", Assert.Single(shown));
            // 附加数据库 shows nothing and throws SqlException: first because sqladmin already exists,
            // then because the file is absent.
            Assert.Contains("already exists", Assert.Throws<SqlException>(() => TorvazaDataBaseApplication.附加数据库(server, "master", Db, mdf, mdf)).Message);
            Assert.Contains("Unable to open the physical file", Assert.Throws<SqlException>(() => TorvazaDataBaseApplication.附加数据库(server, "master", "无此库", mdf, mdf)).Message);
            bool built = true;
            Assert.Contains("Database 'sqladmin' already exists", Assert.Single(SqlStandIn.Dialogs(() => built = app.DBBuild("CREATE DATABASE [sqladmin]", server))));
            Assert.False(built);
            // Reading a missing database fails, which shows that none of the failed jobs above
            // created it.
            Assert.Contains("Cannot open database \"无此库\" requested by the login", Assert.Throws<SqlException>(() => SqlStandIn.Rows("无此库", "select 1")).Message);
        }
    }
}
