using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Torvaza.TorvazaWindowsApplication;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// The jobs that build their own "Integrated Security=True" strings, logged in to the SQL Server
    /// stand-in with the Kerberos ticket that stubs/SqlServer/kerberos/setup.sh gets (the client asks
    /// for MSSQLSvc/&lt;name of 127.0.0.1&gt;:&lt;port&gt;).
    /// </summary>
    public class SqlIntegratedTests
    {
        const string Db = "sqlint";
        readonly string server = SqlStandIn.Server;
        readonly TorvazaDataBaseApplication app = new TorvazaDataBaseApplication();

        public SqlIntegratedTests()
        {
            SqlStandIn.Exec(Db, "drop table if exists 导线点; create table 导线点(点号 nvarchar(20), 边长 float, 备注 nvarchar(20));"
                + "insert into 导线点 values('T1', 125.5, '起点'), ('T2', 98.25, null), ('T3', 110, '终点')");
        }

        [Fact] // QueryOneString: a string per value, NULL as ""; an empty result and a rejected query give null and a message
        public void QueryOneString_数组与空结果和出错()
        {
            Assert.Equal(new[,] { { "T2", "98.25", "" }, { "T3", "110", "终点" }, { "T1", "125.5", "起点" } },
                app.QueryOneString("select 点号, 边长, 备注 from 导线点 order by 边长", server, Db));
            string[,] s = new string[0, 0];
            Assert.Contains("数据源为零", Assert.Single(SqlStandIn.Dialogs(() => s = app.QueryOneString("select * from 导线点 where 边长 > 200", server, Db))));
            Assert.Null(s);
            s = new string[0, 0];
            Assert.Contains("no such column: 高程", Assert.Single(SqlStandIn.Dialogs(() => s = app.QueryOneString("select 高程 from 导线点", server, Db))));
            Assert.Null(s);
        }

        [Fact] // GetTabelOfQueryOneString: rows; an empty result is an empty table, not null; a rejected query gives null and a message
        public void GetTabelOfQueryOneString_服务器与库名()
        {
            DataTable dt = app.GetTabelOfQueryOneString("select 点号, 边长 * 2 from 导线点 where 备注 is not null order by 点号", server, Db);
            Assert.Equal(new[] { "T1|251", "T3|220" }, dt.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            Assert.Empty(SqlStandIn.Dialogs(() => dt = app.GetTabelOfQueryOneString("select * from 导线点 where 0", server, Db)));
            Assert.Equal(0, dt.Rows.Count);
            Assert.Contains("no such table: 无此表", Assert.Single(SqlStandIn.Dialogs(() => dt = app.GetTabelOfQueryOneString("select * from 无此表", server, Db))));
            Assert.Null(dt);
        }

        [Fact] // GetDataSetOfQueryString: rows; an empty result gives null and a message
        public void GetDataSetOfQueryString_服务器与库名()
        {
            DataSet ds = app.GetDataSetOfQueryString("select sum(边长), count(备注) from 导线点", server, Db);
            Assert.Equal(new object[] { 333.75, 2 }, ds.Tables[0].Rows[0].ItemArray);
            Assert.Contains("数据源为零", Assert.Single(SqlStandIn.Dialogs(() => ds = app.GetDataSetOfQueryString("select * from 导线点 where 0", server, Db))));
            Assert.Null(ds);
        }

        [Fact] // GetDataSetOfQueryString with table names: one name per statement (a closing ';' dropped); only the first result decides "empty"
        public void GetDataSetOfQueryString_表名()
        {
            DataSet ds = app.GetDataSetOfQueryString("select 点号 from 导线点 where 边长 > 100 order by 点号; select max(边长) from 导线点;", new[] { "长边", "最长" }, server, Db);
            Assert.Equal(new[] { "长边", "最长" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(new object[] { "T1", "T3" }, ds.Tables["长边"].Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(125.5, ds.Tables["最长"].Rows[0][0]);
            Assert.Contains("数据源为零", Assert.Single(SqlStandIn.Dialogs(() => ds = app.GetDataSetOfQueryString("select * from 导线点 where 0; select 1", new[] { "甲", "乙" }, server, Db))));
            Assert.Null(ds);
        }

        [Fact] // FieldFillComboBox0: the box is bound to the query's rows with the members named
        public void FieldFillComboBox0_绑定()
        {
            using (var form = new Form())
            {
                var box = new ComboBox();
                form.Controls.Add(box);
                ADOAxMSHFlexGrid.FieldFillComboBox0(box, "select 点号, 边长 from 导线点 order by 边长 desc", "点号", "边长", server, Db);
                Assert.Equal(new[] { "T1", "T3", "T2" }, box.Items.Cast<object>().Select(box.GetItemText));
                box.SelectedIndex = 2;
                Assert.Equal(98.25, box.SelectedValue);
            }
        }

        [Fact] // DataGridView显示查询结果 through GetDataTable(sql, 服务器名, 数据库名): the grid shows the rows; a rejected query throws
        public void DataGridView显示查询结果()
        {
            using (var form = new Form())
            {
                var grid = new DataGridView();
                form.Controls.Add(grid);
                var ado = new TorvazaADODBApplication();
                DataTable dt = ado.DataGridView显示查询结果("select 点号, 备注 from 导线点 where 边长 < 120 order by 点号", server, Db, grid);
                Assert.Same(dt, grid.DataSource);
                Assert.Equal(new[] { "T2|", "T3|终点" }, 行(grid));
                Assert.Contains("no such table: 无此表", Assert.Throws<SqlException>(() => ado.GetDataTable("select * from 无此表", server, Db)).Message);
            }
        }

        [Fact] // PrintDataGridView.DataToDGV(grid, …): the query's rows go to the grid it is given
        public void PrintDataGridView_查询到表格()
        {
            var grid = new DataGridView { BindingContext = new BindingContext() };
            PrintDataGridView.DataToDGV(grid, "select 点号, 边长 from 导线点 where 备注 is not null order by 点号", server, Db);
            Assert.Equal(new[] { "T1|125.5", "T3|110" }, 行(grid));
        }

        [Fact] // PrintDataGridView.DataToDGV(sql, …): the query's numbers rounded by 数据格式 are what the preview prints
        public void PrintDataGridView_查询并打印()
        {
            string saved = PrintDataGridView.数据格式;
            PrintDataGridView.数据格式 = "0";
            var shown = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f is PrintPreviewDialog).ToArray())
                {
                    shown.Add(f.GetType().Name);
                    f.Close();
                }
            };
            timer.Start();
            try { PrintDataGridView.DataToDGV("select 点号, 边长 from 导线点 where 备注 is not null order by 点号", server, Db); }
            finally { timer.Dispose(); PrintDataGridView.数据格式 = saved; }
            Assert.Equal(new[] { "PrintPreviewDialog" }, shown);
            var grid = (DataGridView)typeof(PrintDataGridView).GetField("dgv", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Equal(new[] { "T1|126", "T3|110" }, 行(grid));
        }

        static System.Collections.Generic.IEnumerable<string> 行(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value);
    }
}
