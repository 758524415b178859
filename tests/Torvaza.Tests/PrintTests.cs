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
    /// O4: PrintDataGridView's print preview and page setup, from a filled grid. Its queries go
    /// through SQL Server with integrated security (another issue), so the grid and table are put
    /// where DataToDGV puts its query's answer. Needs a printer queue (CUPS) for the preview.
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
        }

        static void 填表(Form 窗, int 行数)
        {
            var dt = new DataTable();
            dt.Columns.Add("点名");
            dt.Columns.Add("X", typeof(double));
            for (int i = 1; i <= 行数; i++) dt.Rows.Add("P" + i, 100.5 * i);
            var g = new DataGridView();
            窗.Controls.Add(g);
            g.DataSource = dt;
            PrintDataGridView.DataGridViewSet(g);
            放入("dgv", g);
            放入("dtSource", dt);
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

        /// <summary>Shows the preview; once its pages are made, takes its document and closes it.</summary>
        static PrintDocument 预览()
        {
            PrintDocument 文档 = null;
            int 次 = 0;
            Assert.Equal(0, 驱动(PrintDataGridView.Print_DataGridView, f =>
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
    }
}
