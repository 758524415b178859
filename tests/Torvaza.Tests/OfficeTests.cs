/*
 * Runs the Word and Excel helpers and the grid helper end to end, and reads the files they write
 * back as text lines in a chosen encoding. The constructor creates a folder of its own for the
 * test and fixes the thread culture. Dispose deletes that folder and all of its contents. 点表
 * builds the shared point table whose rows recur in many expected outputs. Each grid test adds its
 * DataGridView to a Form before using it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Office;
using Torvaza.TorvazaOfficeApplication;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>O1–O3 and U3's reports: Word and Excel jobs read back through what the stand-ins keep and write.</summary>
    public class OfficeTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens. xUnit makes a new instance for each
        /// test, so each test writes into its own empty folder.
        /// </summary>
        readonly string 目录 = Path.Combine(Path.GetTempPath(), "torvaza-office-" + Guid.NewGuid().ToString("N"));

        public OfficeTests()
        {
            // With the invariant culture, numbers format with '.' as the decimal separator, so
            // expected strings such as "1.23" and "3512.345" hold on any machine.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(目录);
        }

        public void Dispose()
        {
            // The recursive flag lets the folder go even though the jobs have left files in it.
            Directory.Delete(目录, true);
        }

        string 文件(string 名) => Path.Combine(目录, 名);

        /// <summary>
        /// 行数 takes the first rows of the three fixed rows. 0 gives a header-only table, and
        /// anything above 3 runs past the array. The columns are untyped, so every value is stored
        /// as a string.
        /// </summary>
        static DataTable 点表(int 行数)
        {
            var dt = new DataTable("点");
            dt.Columns.Add("点名");
            dt.Columns.Add("X");
            dt.Columns.Add("Y");
            string[][] 行 = { new[] { "K1", "3512.345", "420.1" }, new[] { "K2", "3520.5", "431.25" }, new[] { "K3", "3533", "440" } };
            // Each string[] is passed as the params object[] of Rows.Add, so its three strings
            // fill the three columns.
            for (int i = 0; i < 行数; i++) dt.Rows.Add(行[i]);
            return dt;
        }

        static string[] 读(string 文件名, Encoding 编码) => File.ReadAllLines(文件名, 编码);

        // ---------------- O1 OperWord ----------------

        [Fact]
        public void OperWord写文字和表格_替换_按段按位置读_保存为文本()
        {
            var w = new OperWord();
            w.NewDoc();
            // The ". " inside the paragraph lets the sentence selection at 81 and the character
            // read at 66 differ from a paragraph read.
            w.Insert("成果表. Second!");
            w.Insert();
            w.Insert("abc ABC abc");
            w.Insert();
            w.Insert(点表(2));
            // The form feed starts a second page, which is why Pages() returns 2. It also survives
            // as the first character of the last saved line.
            w.Insert("\f完");

            // Replace reports whether anything matched, and it matches by case: both "abc" change
            // but "ABC" stays, as 65 shows.
            Assert.True(w.Replace("abc", "xyz"));
            Assert.False(w.Replace("nothing", "q"));
            Assert.Equal(3, w.ParagraphCount());
            // Paragraphs are counted from 1, and the text keeps its trailing "\r" paragraph mark.
            Assert.Equal("xyz ABC xyz\r", w.ParagraphText(2));
            // Reads 5 characters from offset 0: "成", "果", "表", "." and the space.
            Assert.Equal("成果表. ", w.Read(0, 5));
            Assert.Equal(1, w.TableCount());
            // Row 2 holds K2, so the table has no header row; the saved text at 72 has no
            // column-name line either. A cell's text ends with "\r\a".
            Assert.Equal("3520.5\r\a", w.Read(1).Cell(2, 2).Range.Text);
            Assert.Equal(2, w.Pages());
            // An empty string means the save worked; a failed save returns non-empty text, as 102
            // checks.
            Assert.Equal("", w.SaveFile(文件("w.txt")));
            w.Quit(2);
            Assert.Equal(new[] { "成果表. Second!", "xyz ABC xyz", "K1\t3512.345\t420.1", "K2\t3520.5\t431.25", "\f完" }, 读(文件("w.txt"), Encoding.Default));
        }

        [Fact]
        public void OperWord按模板新建并选句改写()
        {
            // The template is written in the ANSI code page, the encoding the document is read in.
            File.WriteAllLines(文件("模板.txt"), new[] { "第一句. 第二句. 第三句.", "尾段" }, Encoding.Default);
            var w = new OperWord();
            w.NewDoc(文件("模板.txt"));
            // Selects the second sentence of the first paragraph. The Insert then replaces it,
            // turning "第二句. " into "改. ".
            w.SelectRange(1, 2);
            w.Insert("改. ");
            Assert.Equal("第一句. 改. 第三句.\r", w.ParagraphText(1));
            Assert.Equal("尾段\r", w.Read(2, true));
            // Slip: SelectRange(int) put a new document in place of the open one and threw.
            w.SelectRange(2);
            w.Insert("末段\r");
            Assert.Equal("末段\r", w.ParagraphText(2));
            w.CloseFile(1);
        }

        /// <summary>
        /// Save type 0 writes the changes on Quit; type 2 drops them.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(2, false)]
        public void OperWord退出时按保存类型决定是否存盘(int 保存类型, bool 存盘)
        {
            var w = new OperWord();
            w.NewDoc();
            w.Insert("原文");
            // This first good save is the path that Quit writes to later.
            w.SaveFile(文件("q.txt"));
            // Slip: a failed SaveAs renamed the document, so Quit then saved to the failed path and threw.
            Assert.NotEqual("", w.SaveFile(Path.Combine(目录, "无此目录", "r.txt")));
            w.Insert("加");
            w.Quit(保存类型);
            // Single also checks that the file holds exactly one line.
            Assert.Equal(存盘 ? "原文加" : "原文", 读(文件("q.txt"), Encoding.Default).Single());
        }

        // ---------------- U3 保存计算结果 and the TorvazaSys.2 report path ----------------

        [Fact]
        public void 保存计算结果写出CSV_Excel_Word三份()
        {
            // The third argument is a prefix joined straight onto the name, hence the trailing
            // "/". It yields 导线.CSV, 导线Excel.xlsx and 导线.docx.
            TorvazaSys.保存计算结果(点表(3), "导线", 目录 + "/");
            Assert.Equal(new[] { "点名,X,Y", "K1,3512.345,420.1", "K2,3520.5,431.25", "K3,3533,440" }, 读(文件("导线.CSV"), Encoding.Default));
            var 制表 = new[] { "点名\tX\tY", "K1\t3512.345\t420.1", "K2\t3520.5\t431.25", "K3\t3533\t440" };
            // The .xlsx is read as UTF-16 tab-separated text, not as a zipped workbook.
            Assert.Equal(制表, 读(文件("导线Excel.xlsx"), Encoding.Unicode));
            // The Word output is the tab table followed by two empty lines.
            Assert.Equal(制表.Concat(new[] { "", "" }), 读(文件("导线.docx"), Encoding.Default));
        }

        // Slips: a table already in a DataSet got no Word file, and every failure was swallowed.
        [Fact]
        public void 保存计算结果_表已属DataSet_失败时报错()
        {
            DataTable dt = 点表(1);
            // Adding the table to a DataSet sets its DataSet property, which is the case under
            // test.
            new DataSet().Tables.Add(dt);
            TorvazaSys.保存计算结果(dt, "集", 目录 + "/");
            Assert.Equal(new[] { "点名\tX\tY", "K1\t3512.345\t420.1", "", "" }, 读(文件("集.docx"), Encoding.Default));
            // The folder does not exist, so the call must throw rather than return quietly.
            Assert.ThrowsAny<Exception>(() => TorvazaSys.保存计算结果(点表(1), "无", 文件("无此目录") + "/"));
        }

        [Fact]
        public void 大地坐标冒号分隔经保存计算结果和网页输出成果()
        {
            // The degree and minute signs become colons and the closing ’ is dropped, so
            // "30°20′10.5’" becomes "30:20:10.5". Empty cells stay empty fields.
            string[,] 坐标 = { { "点名", "B", "L" }, { "P1", "30°20′10.5’", "114°5′6’" }, { "合计", "", "" } };
            TorvazaSys.大地坐标冒号分隔(坐标, "网", "1", "2", 目录 + "/");
            Assert.Equal(new[] { "点名,B,L", "P1,30:20:10.5,114:5:6", "合计,," }, 读(文件("网.CSV"), Encoding.Default));
            Assert.Equal(new[] { "点名\tB\tL", "P1\t30:20:10.5\t114:5:6", "合计\t\t" }, 读(文件("网Excel.xlsx"), Encoding.Unicode));
            Assert.Contains("30:20:10.5", File.ReadAllText(文件("网.html")));
        }

        // ---------------- O2 TorvazaExcelApp ----------------

        [Theory]
        [InlineData(3, "点名\tX\tY|K1\t3512.345\t420.1|K2\t3520.5\t431.25|K3\t3533\t440")]
        [InlineData(0, "点名\tX\tY")]
        public void DataTabletoExcelkk写出列名和各行_已有文件被更新(int 行数, string 期望)
        {
            // The old "旧\t内容" must not appear in the result, which shows the file is overwritten,
            // not appended to.
            File.WriteAllText(文件("kk.xlsx"), "旧\t内容", Encoding.Unicode);
            new TorvazaExcelApp().DataTabletoExcelkk(点表(行数), 文件("kk.xlsx"));
            // '|' separates the expected lines in the attribute string. With 0 rows only the
            // column names remain.
            Assert.Equal(期望.Split('|'), 读(文件("kk.xlsx"), Encoding.Unicode));
        }

        [Fact]
        public void ExportToExcel逐表写在第2行起_表间空四行_已有文件被更新()
        {
            File.WriteAllText(文件("ex.xlsx"), "旧", Encoding.Unicode);
            var ds = new DataSet();
            ds.Tables.Add(点表(2));
            var 码 = new DataTable("码");
            码.Columns.Add("代码");
            码.Columns.Add("名称");
            码.Rows.Add("007", "桩");
            ds.Tables.Add(码);
            // Dialogs returns the message boxes raised during the call; none are expected.
            Assert.Empty(SqlStandIn.Dialogs(() => new TorvazaExcelApp().ExportToExcel(ds, 文件("ex.xlsx"))));
            // The sheet is three columns wide, so each blank row is "\t\t" and the two-column
            // table gets a trailing tab. Row 1 is blank, the first table starts at row 2, and
            // three blank lines separate the tables.
            Assert.Equal(new[] { "\t\t", "点名\tX\tY", "K1\t3512.345\t420.1", "K2\t3520.5\t431.25", "\t\t", "\t\t", "\t\t", "代码\t名称\t", "007\t桩\t" },
                读(文件("ex.xlsx"), Encoding.Unicode));
        }

        [Fact]
        public void ExcelToText把工作表另存为Unicode文本()
        {
            // Input is ANSI with CRLF; the output is UTF-16.
            File.WriteAllText(文件("in.xls"), "点名\tX\r\nK1\t1.5\r\n", Encoding.Default);
            TorvazaExcelApp.ExcelToText(文件("in.xls"), 文件("out.txt"));
            Assert.Equal(new[] { "点名\tX", "K1\t1.5" }, 读(文件("out.txt"), Encoding.Unicode));
        }

        [Fact]
        public void Excel表格变为文本存回同一文件()
        {
            File.WriteAllText(文件("t.xls"), "a\tb\r\n1\t2\r\n", Encoding.Default);
            TorvazaExcelApp.Excel表格变为文本(文件("t.xls"));
            // FF FE is the UTF-16 little-endian byte-order mark.
            Assert.Equal(Encoding.Unicode.GetPreamble(), File.ReadAllBytes(文件("t.xls")).Take(2).ToArray());
            Assert.Equal(new[] { "a\tb", "1\t2" }, 读(文件("t.xls"), Encoding.Unicode));
        }

        [Fact]
        public void TxtToExcelNew按制表符和错误标记分格_去掉填充符()
        {
            // "#REF" splits "12#REF34" into 12 and 34, padded to three cells. "-----" becomes an
            // empty cell, so "x\t-----\ty" gives "x\t\ty".
            File.WriteAllLines(文件("n.TXT"), new[] { "a\tb\tc", "12#REF34", "x\t-----\ty" }, Encoding.Default);
            string 表 = new TorvazaExcelApp().TxtToExcelNew(文件("n.TXT"));
            // Slip: only a lower-case ".txt" was replaced, so the sheet was saved over "n.TXT" itself.
            Assert.Equal(文件("n.xls"), 表);
            // Slip: tabs were no separator, so each tab-separated line stayed one cell in column A.
            Assert.Equal(new[] { "a\tb\tc", "12\t34\t", "x\t\ty" }, 读(表, Encoding.Unicode));
            // Slip: the text file was left open, so writing it again failed with a sharing violation.
            File.WriteAllText(文件("n.TXT"), "");
        }

        [Fact]
        public void TxtToExcelAdd把文本各行插在已有表格之前()
        {
            // The existing sheet holds one Unicode row, which must end up after the two new rows.
            File.WriteAllText(文件("a.xls"), "旧1\t旧2\r\n", Encoding.Unicode);
            File.WriteAllLines(文件("a.txt"), new[] { "n1\t1", "n2\t2" }, Encoding.Default);
            new TorvazaExcelApp().TxtToExcelAdd(文件("a.txt"), 文件("a.xls"));
            // Slip: each tab-separated line was written into the one cell of column A.
            Assert.Equal(new[] { "n1\t1", "n2\t2", "旧1\t旧2" }, 读(文件("a.xls"), Encoding.Unicode));
        }

        [Fact]
        public void ExcelOrWordToTxt补齐空格_标签行不补_NAME行标星()
        {
            var dt = new DataTable();
            for (int i = 0; i < 4; i++) dt.Columns.Add("c" + i);
            dt.Rows.Add("标题", "", "", "");
            dt.Rows.Add("#NAME", "", "", "");
            dt.Rows.Add("A", "1", "", "2");
            dt.Rows.Add("", "", "", "");
            dt.Rows.Add("B", "C", "", "");
            TorvazaExcelApp.ExcelOrWordToTxt(文件("o.txt"), dt);
            // The label row "标题" is written unpadded, "#NAME" turns into "*****", and the
            // all-empty row is dropped. In "A,1,,2" the empty cell gets "-----" and three more
            // "-----" follow, seven fields in all.
            Assert.Equal(new[] { "标题\t\t\t", "*****", "A\t1\t-----\t2\t-----\t-----\t-----", "B\tC\t\t" }, 读(文件("o.txt"), Encoding.Default));
        }

        [Fact]
        public void ExcelOrWordToTxt1空格写填充符_空行略去()
        {
            var dt = new DataTable();
            for (int i = 0; i < 3; i++) dt.Columns.Add("c" + i);
            dt.Rows.Add("A", "", "1");
            dt.Rows.Add("", " ", "");
            dt.Rows.Add("B", "2", "");
            TorvazaExcelApp.ExcelOrWordToTxt1(文件("o1.txt"), dt);
            // The row of "", " " and "" counts as blank, so it is dropped. Every other empty cell
            // becomes "-----".
            Assert.Equal(new[] { "A\t-----\t1", "B\t2\t-----" }, 读(文件("o1.txt"), Encoding.Default));
        }

        [Theory]
        [InlineData(26, "Z")]
        [InlineData(52, "AZ")]
        public void NumToExeclRowStr给出Excel列名(int 列号, string 列名)
        {
            // Columns count from 1 in base 26 with no zero digit: 26 is "Z" and 52 is "AZ", not
            // "B0".
            Assert.Equal(列名, new TorvazaExcelApp().NumToExeclRowStr(列号));
        }

        // ---------------- O3 TorvazaDataGridView ----------------

        static DataGridView 网格(Form 窗)
        {
            var g = new DataGridView();
            窗.Controls.Add(g);
            g.Columns.Add("点名", "点名");
            g.Columns.Add("X", "X");
            g.Rows.Add("A", "1.23456");
            g.Rows.Add("B", "2");
            return g;
        }

        [Theory]
        [InlineData("坐标", "1.235", "2.000", "g.docx")]
        [InlineData("比例系数", "1.2346", "2.0000", "g.DOCX")]
        public void DataGridViewToWord存为网页_表格恰为列名行加各数据行(string 标题, string 值1, string 值2, string 文件名)
        {
            using (var 窗 = new Form())
            {
                var g = 网格(窗);
                // The third row sets only 点名, so its X cell prints as an empty cell.
                g.Rows.Add("C");
                // The page is read from g.html whatever the extension's case. 坐标 gives three
                // decimals and 比例系数 gives four: "1.235" against "1.2346".
                new TorvazaDataGridView(g).DataGridViewToWord(文件(文件名), 标题);
            }
            string 网页 = File.ReadAllText(文件("g.html"), Encoding.Default);
            Assert.Contains("<p>" + 标题 + "</p>", 网页);
            Assert.Contains("<tr><td>点名</td><td>X</td></tr>\r\n<tr><td>A</td><td>" + 值1 + "</td></tr>\r\n<tr><td>B</td><td>" + 值2 + "</td></tr>\r\n<tr><td>C</td><td></td></tr>\r\n</table>", 网页);
        }

        [Fact]
        public void DataGridViewTo文本文件用竖线分隔写GB2312文本()
        {
            using (var 窗 = new Form())
            {
                var g = 网格(窗);
                g.Rows.Add("C");
                // Turning off the new-row placeholder keeps it out of the export.
                g.AllowUserToAddRows = false;
                Assert.Equal("|数据导出成功", Assert.Single(SqlStandIn.Dialogs(() => new TorvazaDataGridView(g).DataGridViewTo文本文件(文件("g.txt")))));
            }
            Assert.Equal(new[] { "点名|X", "A|1.23456", "B|2", "C|" }, 读(文件("g.txt"), Encoding.GetEncoding("GB2312")));
        }

        [Fact]
        public void DataGridViewToTable只取可见列和可见行_列名为标题()
        {
            using (var 窗 = new Form())
            {
                var g = 网格(窗);
                g.AllowUserToAddRows = false;
                g.Columns.Add("备注", "备注");
                g.Columns["备注"].Visible = false;
                g.Columns["X"].HeaderText = "纵坐标";
                // Hiding row A and column 备注 leaves only B. The column name comes from HeaderText,
                // so X appears as 纵坐标.
                g.Rows[0].Visible = false;
                var dt = new TorvazaDataGridView().DataGridViewToTable(g);
                Assert.Equal(new[] { "点名", "纵坐标" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new object[] { "B", "2" }, dt.Rows.Cast<DataRow>().Single().ItemArray);
            }
        }

        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void 显示数组并高亮对角线_只在方阵时高亮(int 列数, bool 高亮)
        {
            // A 2×2 array is square; a 2×3 one is not. [1,1] is the diagonal cell checked, and
            // [0,1] stays unstyled either way.
            var 数组 = new double[2, 列数];
            数组[0, 0] = 1.23456;
            数组[1, 1] = 4.5;
            using (var 窗 = new Form())
            {
                var g = new DataGridView();
                窗.Controls.Add(g);
                var t = new TorvazaDataGridView(g);
                t.显示数组并高亮对角线(数组, 2, Color.Red, new Font("Arial", 9f));
                // Two decimals round 1.23456 to "1.23".
                Assert.Equal("1.23", g.Rows[0].Cells[0].Value.ToString());
                // Row headers show the row index counted from 0, as a string.
                Assert.Equal("1", g.Rows[1].HeaderCell.Value);
                Assert.Equal(高亮 ? Color.Red : Color.Empty, g.Rows[1].Cells[1].Style.ForeColor);
                Assert.Equal(Color.Empty, g.Rows[0].Cells[1].Style.ForeColor);
            }
        }

        [Fact] // the control itself, placed on a form, shows the array
        public void 无参构造的控件自己显示数组()
        {
            using (var 窗 = new Form())
            {
                var t = new TorvazaDataGridView();
                窗.Controls.Add(t);
                // Without a grid argument, the control fills its own Rows.
                t.显示数组(new double[,] { { 1.5 } }, 1);
                Assert.Equal("1.5", t.Rows[0].Cells[0].Value.ToString());
            }
        }

        [Fact]
        public void 数值表格后置设置取两位小数()
        {
            using (var 窗 = new Form())
            {
                var g = new DataGridView();
                窗.Controls.Add(g);
                // ValueType double lets the numeric format act on the value rather than on its
                // text.
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "X", ValueType = typeof(double) });
                g.Rows.Add(1.23456);
                var t = new TorvazaDataGridView(g);
                t.DataGridView前置设置();
                t.DataGridView后置设置();
                // After 后置设置, 1.23456 formats as "1.23" and the row is left unselected.
                Assert.Equal("1.23", g.Rows[0].Cells[0].FormattedValue);
                Assert.False(g.Rows[0].Selected);
            }
        }
    }
}
