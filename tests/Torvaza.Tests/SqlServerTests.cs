using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Torvaza.OtherSqlHelper;
using Torvaza.Stubs;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) that .ci/run starts; App.config's conStr names it.
    /// Setting up and checking go through plain SqlClient, the jobs through the library.
    /// </summary>
    static class SqlStandIn
    {
        public static readonly string ConStr = ConfigurationManager.ConnectionStrings["conStr"].ConnectionString;
        public static string Server => new SqlConnectionStringBuilder(ConStr).DataSource;

        /// <summary>A SQL-login connection string to a database of the stand-in.</summary>
        public static string For(string db) => new SqlConnectionStringBuilder(ConStr) { InitialCatalog = db }.ConnectionString;

        /// <summary>Runs a statement in a database of the stand-in, made first when the server has none.</summary>
        public static void Exec(string db, string sql)
        {
            StandInData.Open(db).Dispose();
            using (var c = new SqlConnection(For(db))) { c.Open(); new SqlCommand(sql, c).ExecuteNonQuery(); }
        }

        /// <summary>Drops a database through the library when the stand-in holds it.</summary>
        public static void Drop(string db)
        {
            var app = new TorvazaDataBaseApplication();
            if (app.DBWhetherExists(Server, db, 0)) app.DropDB(Server, "sa", "x", db, For("master"));
        }

        /// <summary>Each row's values joined by '|'.</summary>
        public static List<string> Rows(string db, string sql)
        {
            var rows = new List<string>();
            using (var c = new SqlConnection(For(db)))
            {
                c.Open();
                using (var r = new SqlCommand(sql, c).ExecuteReader())
                    while (r.Read()) rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r[i].ToString())));
            }
            return rows;
        }

        /// <summary>
        /// Runs the action, answering each message box it shows with the button of that name
        /// (closing it when it has none); returns the captions and texts shown.
        /// </summary>
        public static List<string> Dialogs(Action action, DialogResult answer = DialogResult.None)
        {
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    shown.Add(f.Text + "|" + text?.GetValue(f));
                    Button button = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer.ToString());
                    if (button != null) button.PerformClick(); else f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }
    }

    public class SqlServerTests
    {
        const string Db = "sqljobs";
        readonly string conn = SqlStandIn.For(Db);

        public SqlServerTests()
        {
            StandInData.Open(new SqlConnectionStringBuilder(SqlStandIn.ConStr).InitialCatalog).Dispose();
            SqlStandIn.Exec(Db, "drop table if exists 控制点; create table 控制点(点号 nvarchar(20), 等级 int, x float, 备注 nvarchar(50));"
                + "insert into 控制点 values('G01', 2, 3378627.25, '一'), ('G02', 3, 3378600.5, null), ('G03', 2, 3378700.75, '三')");
        }

        [Fact] // D1 SqlHelper1: parameters (sp_executesql) written, read back through all four helpers
        public void SqlHelper1_参数写入并读回()
        {
            SqlHelper1.ExecuteNonQuery("drop table if exists 水准点; create table 水准点(点号 nvarchar(20), 高程 float, 图 blob)");
            Assert.Equal(1, SqlHelper1.ExecuteNonQuery("insert into 水准点 values(@n, @h, @b)",
                new SqlParameter("@n", "BM1"), new SqlParameter("@h", 45.125), new SqlParameter("@b", new byte[] { 1, 2, 3 })));
            Assert.Equal(1, SqlHelper1.ExecuteNonQuery("insert into 水准点 values(@n, @h, null)", new SqlParameter("@n", "BM2"), new SqlParameter("@h", 46.5)));
            Assert.Equal(2, SqlHelper1.ExecuteNonQuery("update 水准点 set 高程 = 高程 + @d", new SqlParameter("@d", 0.5)));

            Assert.Equal(92.625, SqlHelper1.ExecuteScalar("select sum(高程) from 水准点")); // 45.625 + 47.0
            DataTable dt = SqlHelper1.ExecuteDataTable("select 点号, 高程, 图 from 水准点 where 高程 > @h order by 点号", new SqlParameter("@h", 40));
            Assert.Equal(new object[] { "BM1", 45.625, new byte[] { 1, 2, 3 } }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "BM2", 47.0, DBNull.Value }, dt.Rows[1].ItemArray);
            using (SqlDataReader r = SqlHelper1.ExecuteReader("select 点号 from 水准点 where 点号 = @n", new SqlParameter("@n", "BM2")))
            {
                Assert.True(r.Read());
                Assert.Equal("BM2", r.GetString(0));
                Assert.False(r.Read());
            }
        }

        [Fact] // D1 SqlHelper1: a statement the server rejects reaches the caller as SqlException
        public void SqlHelper1_拒绝的语句抛出SqlException()
        {
            var e = Assert.Throws<SqlException>(() => SqlHelper1.ExecuteReader("select * from 无此表"));
            Assert.Contains("no such table: 无此表", e.Message);
        }

        [Fact] // D1 ExecuteOneSQLString: row count for DML, -1 for DDL, 0 with or without a message on error
        public void ExecuteOneSQLString_行数与出错路径()
        {
            var app = new TorvazaDataBaseApplication();
            Assert.Equal(-1, app.ExecuteOneSQLString("create table if not exists 临时(a int)", conn));
            Assert.Equal(2, app.ExecuteOneSQLString("update 控制点 set 等级 = 1 where 等级 = 2", conn));
            Assert.Equal(new[] { "G01|1", "G02|3", "G03|1" }, SqlStandIn.Rows(Db, "select 点号, 等级 from 控制点 order by 点号"));

            int result = -9;
            var shown = SqlStandIn.Dialogs(() => result = app.ExecuteOneSQLString("insert into 无此表 values(1)", conn));
            Assert.Equal(0, result);
            Assert.Contains("no such table: 无此表", Assert.Single(shown));
            Assert.Empty(SqlStandIn.Dialogs(() => result = app.ExecuteOneSQLString("insert into 无此表 values(1)", conn, false)));
            Assert.Equal(0, result);
        }

        [Fact] // D1 QueryRecords / QueryDataSet: counts and result sets; a non-query has no table to count
        public void QueryRecords_QueryDataSet()
        {
            var app = new TorvazaDataBaseApplication();
            Assert.Equal(2, app.QueryRecords("select * from 控制点 where 等级 = 2", conn));
            DataSet ds = app.QueryDataSet("select 点号 from 控制点 where 备注 is null; select count(*), max(x) from 控制点", conn);
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal("G02", ds.Tables[0].Rows[0][0]);
            Assert.Equal(new object[] { 3, 3378700.75 }, ds.Tables[1].Rows[0].ItemArray);
            // The update runs, then Tables[0] is missing.
            Assert.Throws<IndexOutOfRangeException>(() => app.QueryRecords("update 控制点 set 等级 = 4 where 点号 = 'G03'", conn));
            Assert.Equal(new[] { "4" }, SqlStandIn.Rows(Db, "select 等级 from 控制点 where 点号 = 'G03'"));
        }

        [Fact] // D1 GetTabelOfQueryOneString / GetDataSetOfQueryString (connection string): rows, empty, error
        public void GetTabelOfQueryOneString_GetDataSetOfQueryString()
        {
            var app = new TorvazaDataBaseApplication();
            DataTable dt = app.GetTabelOfQueryOneString("select 点号, x from 控制点 where 等级 = 2 order by x desc", conn);
            Assert.Equal(new[] { "G03", "G01" }, dt.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(0, app.GetTabelOfQueryOneString("select * from 控制点 where 1 = 0", conn).Rows.Count);
            DataSet ds = app.GetDataSetOfQueryString("select 备注 from 控制点 order by 点号", conn);
            Assert.Equal(new object[] { "一", DBNull.Value, "三" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[0]));

            DataSet empty = ds;
            Assert.Contains("数据源为零", Assert.Single(SqlStandIn.Dialogs(() => empty = app.GetDataSetOfQueryString("select * from 控制点 where 1 = 0", conn))));
            Assert.Null(empty);
            var shown = SqlStandIn.Dialogs(() => dt = app.GetTabelOfQueryOneString("select 无此列 from 控制点", conn));
            Assert.Null(dt);
            Assert.Contains("no such column: 无此列", Assert.Single(shown));
            // Slip: a table-name count that differs from the statements' ended the whole process
            DataSet named = ds;
            Assert.Contains("查询语句个数与指定数据表个数不一致", Assert.Single(SqlStandIn.Dialogs(() => named = app.GetDataSetOfQueryString("select 1; select 2", new[] { "一" }, SqlStandIn.Server, Db))));
            Assert.Null(named);
        }

        [Fact] // D1 Login: the remote SqlClient string opens; a refused login gives null and a message
        public void Login_ConnectionADONETDB()
        {
            string[] server = SqlStandIn.Server.Split(',');
            using (SqlConnection c = new Login().ConnectionADONETDB(Login.AdoNet远程连接字符串(server[0], server[1], Db, "sa", "任意")))
            {
                Assert.Equal(ConnectionState.Open, c.State);
                Assert.Equal(3, new SqlCommand("select count(*) from 控制点", c).ExecuteScalar());
            }
            SqlConnection refused = null;
            // No SQLite file can be made for a database name with a missing folder in it.
            var shown = SqlStandIn.Dialogs(() => refused = new Login().ConnectionADONETDB(Login.AdoNet远程连接字符串(server[0], server[1], "无此目录/库", "sa", "x")));
            Assert.Null(refused);
            Assert.Contains("建立数据库 ConnectionADONETDB 连接出错", Assert.Single(shown));
        }

        [Fact] // D1 TorvazaADODBApplication.GetDataTable(sql, 连接串)
        public void GetDataTable_连接串()
        {
            DataTable dt = new TorvazaADODBApplication().GetDataTable("select 点号, 等级 * 10 as 十倍 from 控制点 where x < 3378650 order by 点号", conn);
            Assert.Equal(new[] { "G01|20", "G02|30" }, dt.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            Assert.Throws<SqlException>(() => new TorvazaADODBApplication().GetDataTable("select * from 无此表", conn));
        }

        [Fact] // S17 返回查询记录数 / 返回一个字段值 / 返回记录数 / 返回查询结果表
        public void 测绘SQL助手()
        {
            var s = new SimpleSurveyCompute();
            Assert.Equal(2, s.返回查询记录数("select * from 控制点 where 等级 = 2", conn));
            using (var c = new SqlConnection(conn))
            {
                Assert.Equal("三", s.返回一个字段值("select 备注 from 控制点 where 点号 = 'G03'", c));
                Assert.Equal("", s.返回一个字段值("select 备注 from 控制点 where 点号 = 'G02'", c));
                Assert.Equal(0, s.返回记录数("select * from 控制点 where 等级 = 9", c));
                string sql = "select 点号 from 控制点 where x > 3378610";
                Assert.Equal(new[] { "G01", "G03" }, s.返回查询结果表(ref sql, c).Rows.Cast<DataRow>().Select(r => (string)r[0]).OrderBy(x => x));
            }
            // The server's SqlException comes back as a plain Exception carrying its message.
            var e = Assert.Throws<Exception>(() => s.返回查询记录数("select * from 无此表", conn));
            Assert.Contains("no such table: 无此表", e.Message);
        }

        [Fact] // U10 通用查询 through GetConnectDatabaseString and 统一约定
        public void 通用查询()
        {
            SqlStandIn.Exec(Db, "drop table if exists 地名; create table 地名(代码 nvarchar(10), 名称 nvarchar(10));"
                + "insert into 地名 values('110', '北京'), ('310', '上海')");
            string saved = TorvazaSys.统一约定;
            TorvazaSys.统一约定 = SqlStandIn.ConStr;
            try
            {
                Assert.Equal(new[] { "110", "310" }, TorvazaSys.通用查询(Db, "地名").Rows.Cast<DataRow>().Select(r => (string)r["代码"]));
                // Slip: the SQL named the column 所求字段 literally instead of the one asked for.
                Assert.Equal("上海", TorvazaSys.通用查询(Db, "地名", "上海市", "名称"));
                Assert.Equal("", TorvazaSys.通用查询(Db, "地名", "广州市", "名称"));
                Assert.Equal("", TorvazaSys.通用查询(Db, "地名", "", "名称"));
            }
            finally { TorvazaSys.统一约定 = saved; }
        }
    }
}
