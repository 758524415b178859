using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// O4: PrintDataGridView's print preview and page setup, from a filled grid: most tests put the
    /// grid and table where DataToDGV puts its query's answer; one runs DataToDGV's queries through
    /// the SQL Server stand-in with integrated security. Needs a printer queue (CUPS) for the preview.
    /// </summary>
    public class PrintTests : IDisposable
    {
        static FieldInfo 字段(string 名) => typeof(PrintDataGridView).GetField(名, BindingFlags.NonPublic | BindingFlags.Static);
        static void 放入(string 名, object 值) => 字段(名).SetValue(null, 值);

        readonly object 原表格 = 字段("dgv").GetValue(null), 原数据 = 字段("dtSource").GetValue(null);

        public void Dispose()
        {
            放入("dgv", 原表格);
            放入("dtSource", 原数据);
            PrintDataGridView.打印类型 = 0;
            PrintDataGridView.CellRectangleLine = true;
        }

        /// <summary>Fills a grid on 窗 with 行数 rows of 点名 and X; 改 may add columns first.</summary>
        static DataGridView 填表(Form 窗, int 行数, Action<DataTable> 改 = null)
        {
            var dt = new DataTable();
            dt.Columns.Add("点名");
            dt.Columns.Add("X", typeof(double));
            for (int i = 1; i <= 行数; i++) dt.Rows.Add("P" + i, 100.5 * i);
            改?.Invoke(dt);
            var g = new DataGridView();
            窗.Controls.Add(g);
            g.DataSource = dt;
            PrintDataGridView.DataGridViewSet(g);
            放入("dgv", g);
            放入("dtSource", dt);
            return g;
        }

        /// <summary>Runs 调用; 步骤 acts on each visible form until it returns true. Message boxes are closed and counted.</summary>
        static int 驱动(Action 调用, Func<Form, bool> 步骤)
        {
            bool 完成 = false;
            int 消息 = 0;
            var 计时 = Stopwatch.StartNew();
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).Reverse().ToArray())
                    {
                        if (f.GetType().Name == "MessageBoxForm") { 消息++; f.Close(); }
                        else if (计时.Elapsed.TotalSeconds > 60) f.Close();
                        else if (!完成 && 步骤(f)) 完成 = true;
                    }
                };
                t.Start();
                调用();
            }
            Assert.True(完成);
            return 消息;
        }

        /// <summary>Shows the preview (through 调用 if given); once its pages are made, takes its document and closes it.</summary>
        static PrintDocument 预览(Action 调用 = null)
        {
            PrintDocument 文档 = null;
            int 次 = 0;
            Assert.Equal(0, 驱动(调用 ?? PrintDataGridView.Print_DataGridView, f =>
            {
                if (!(f is PrintPreviewDialog) || Application.OpenForms.Cast<Form>().Any(x => x.Visible && x.GetType().Name == "PrintingDialog") || ++次 < 10) return false;
                文档 = ((PrintPreviewDialog)f).Document;
                f.Close();
                return true;
            }));
            return 文档;
        }

        /// <summary>
        /// The pages the document draws; for each, the grid rows on it: down the first column
        /// just inside the left margin, the header's top and bottom borders and each row's bottom
        /// border are the only dark lines, so rows = lines - 2 on a page that has a table. 表左 is
        /// where the first page's header starts, in hundredths of an inch from the paper's edge.
        /// </summary>
        static int[] 每页行数(PrintDocument 文档, out int 表左)
        {
            var 预览控制 = new PreviewPrintController();
            var 原 = 文档.PrintController;
            文档.PrintController = 预览控制;
            try { Assert.Empty(SqlStandIn.Dialogs(文档.Print)); }
            finally { 文档.PrintController = 原; }
            var 设置 = 文档.DefaultPageSettings;
            var 图 = 预览控制.GetPreviewPageInfo().Select(p => new Bitmap(p.Image)).ToArray();
            double 比 = 图[0].Width / (double)设置.PaperSize.Width;
            Func<Bitmap, int, int, bool> 暗 = (b, x, y) => b.GetPixel((int)(x * 比), (int)(y * 比)).GetBrightness() < 0.4f;
            int 首线 = Enumerable.Range(0, 设置.PaperSize.Height).First(y => 暗(图[0], 设置.Margins.Left + 2, y));
            表左 = Enumerable.Range(0, 设置.PaperSize.Width).First(x => 暗(图[0], x, 首线 + 3));
            return 图.Select(b =>
            {
                int 线 = 0;
                for (int y = 1; y < 设置.PaperSize.Height; y++)
                {
                    if (暗(b, 设置.Margins.Left + 2, y) && !暗(b, 设置.Margins.Left + 2, y - 1)) 线++;
                }
                return 线 == 0 ? 0 : 线 - 2;
            }).ToArray();
        }

        [Theory]
        [InlineData(4)]
        [InlineData(60)]
        public void 打印预览画出表格的每一行_多出一页的行接到下页(int 行数)
        {
            using (var 窗 = new Form())
            {
                填表(窗, 行数);
                int 表左;
                int[] 各页 = 每页行数(预览(), out 表左);
                Assert.Equal(行数, 各页.Sum());
                Assert.Equal(行数 > 30, 各页.Length > 1);
                Assert.True(各页[0] > 0);
            }
        }

        [Fact]
        public void 页面设置选的左边距用于之后的打印预览()
        {
            var 文档 = (PrintDocument)字段("myPrintDoc").GetValue(null);
            var 原边距 = (Margins)文档.DefaultPageSettings.Margins.Clone();
            try
            {
                Assert.Equal(0, 驱动(PrintDataGridView.PrintSetup, f =>
                {
                    var 左 = Ui.All(f).FirstOrDefault(c => c.Name == "textbox_left");
                    if (左 == null) return false;
                    左.Text = "50";
                    Ui.All(f).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    return true;
                }));
                using (var 窗 = new Form())
                {
                    填表(窗, 3);
                    int 表左;
                    Assert.Equal(new[] { 3 }, 每页行数(预览(), out 表左));
                    // 50 mm = 196.85 hundredths of an inch.
                    Assert.InRange(表左, 195, 198);
                }
            }
            finally { 文档.DefaultPageSettings.Margins = 原边距; }
        }

        /// <summary>
        /// Prints the job through its BeginPrint and PrintPage handlers on pages whose margin box is
        /// 300 by 高 at (10, 10); for each page, the y where each line of dark text inside it begins.
        /// </summary>
        static int[][] 各页文字行(int 高)
        {
            var 页 = new System.Collections.Generic.List<int[]>();
            Action<string, object> 调用 = (名, e) => typeof(PrintDataGridView).GetMethod(名, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { null, e });
            Assert.Empty(SqlStandIn.Dialogs(() =>
            {
                调用("myPrintDocument_BeginPrint", new PrintEventArgs());
                PrintPageEventArgs e;
                do
                {
                    using (var 图 = new Bitmap(320, 高 + 60))
                    using (var g = Graphics.FromImage(图))
                    {
                        g.Clear(Color.White);
                        调用("myPrintDocument_PrintPage", e = new PrintPageEventArgs(g, new Rectangle(10, 10, 300, 高), new Rectangle(0, 0, 320, 高 + 60), new PageSettings()));
                        bool[] 暗 = Enumerable.Range(9, 高 + 1).Select(y => Enumerable.Range(10, 300).Any(x => 图.GetPixel(x, y).GetBrightness() < 0.4f)).ToArray();
                        页.Add(Enumerable.Range(1, 高).Where(i => 暗[i] && !暗[i - 1]).Select(i => i + 9).ToArray());
                    }
                } while (e.HasMorePages && 页.Count < 10);
            }));
            return 页.ToArray();
        }

        [Theory] // the sums (0) or the receipt (1) split by the page's end go on where they stopped
        [InlineData(0)]
        [InlineData(1)]
        public void 合计或结账单跨页时接着打印不重复(int 打印类型)
        {
            PrintDataGridView.打印类型 = 打印类型;
            PrintDataGridView.点菜结账时间会员号 = "12:00,V01,Li";
            PrintDataGridView.各餐桌费小表 = "T1 12.5";
            PrintDataGridView.操作者祝词 = "Thanks";
            PrintDataGridView.CellRectangleLine = false;
            using (var 窗 = new Form())
            {
                填表(窗, 3);
                预览();
                int[] 整页 = 各页文字行(1000).Single();
                // The page now ends 8 below the start of the third line from the end.
                int[][] 两页 = 各页文字行(整页[整页.Length - 3] + 8 - 10);
                Assert.Equal(2, 两页.Length);
                Assert.Equal(整页.Length, 两页.Sum(p => p.Length));
            }
        }

        [Theory] // a hidden column, a number column with no values, one named with brackets, a single printed column
        [InlineData("备注")]
        [InlineData("点名,备注,高程(m)")]
        public void 有隐去列和空数值列时合计照常打印(string 隐去)
        {
            using (var 窗 = new Form())
            {
                var g = 填表(窗, 3, dt =>
                {
                    dt.Columns.Add("备注").SetOrdinal(1);
                    dt.Columns.Add("高程(m)", typeof(double));
                });
                foreach (string 列 in 隐去.Split(',')) g.Columns[列].Visible = false;
                预览();
            }
        }

        [Fact] // DataToDGV's queries: the displayed grid stays; NULL and an int column take 数据格式; a receipt print leaves plain prints to the sums
        public void 查询打印_结账单后回到合计_显示的表格留在原处()
        {
            const string 库 = "sqlprint";
            SqlStandIn.Exec(库, "drop table if exists 账; create table 账(菜名 nvarchar(20), 份数 int, 金额 float);"
                + "insert into 账 values('Fish', 2, 58.456), ('Soup', 1, null)");
            string sql = "select * from 账", 服务器 = SqlStandIn.Server;
            PrintDataGridView.数据格式 = "0.00";
            try
            {
                using (var 窗 = new Form())
                {
                    var g = new DataGridView();
                    窗.Controls.Add(g);
                    PrintDataGridView.DataToDGV(g, sql, 服务器, 库);
                    预览(() => PrintDataGridView.DataToDGV(sql, 服务器, 库, "结账", "12:00,V01,Li", "T1", 58.46, 60, "Thanks"));
                    Assert.Equal(0, PrintDataGridView.打印类型);
                    Assert.Same(窗, g.Parent);
                    PrintDataGridView.DataToDGV(g, sql, 服务器, 库);
                    预览(() => PrintDataGridView.DataToDGV(sql, 服务器, 库));
                    Assert.Equal(58.46, ((DataTable)字段("dtSource").GetValue(null)).Rows[0]["金额"]);
                    Assert.Same(窗, g.Parent);
                }
            }
            finally { PrintDataGridView.数据格式 = ""; }
        }
    }
}
