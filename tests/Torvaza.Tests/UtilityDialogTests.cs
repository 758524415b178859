using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>TorvazaSys utility jobs that show forms (U2, U7's matrix window, U9), driven through their controls.</summary>
    public class UtilityDialogTests
    {
        public UtilityDialogTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>Types into the input dialog and confirms.</summary>
        private static bool 输入(Form f, string 数据)
        {
            Ui.Get<TextBox>(f, "textBox数据").Text = 数据;
            Ui.Get<Button>(f, "button确定").PerformClick();
            return true;
        }

        private static bool 按(Form f, params string[] 键)
        {
            foreach (string k in 键) f.Controls.OfType<Button>().Single(b => b.Text == k).PerformClick();
            return true;
        }

        // U2: the northing dialog (no cancel) asks again after a blank entry; both prefixes are added.
        [Fact]
        public void U2_坐标整数位数检查与添加()
        {
            TextBox 框 = new TextBox { Text = "A 12345.5 123456.7\r\nB 2345.1 23456.2" };
            var 说明 = new List<string>();
            bool 取消可见 = true;
            Ui.Run(() => TorvazaSys.文本框中坐标整数位数检查与添加(框),
                f => { 取消可见 = ((frm数据输入)f).button取消.Visible; 说明.Add(((frm数据输入)f).说明); return 输入(f, "  "); },
                f => { 说明.Add(((frm数据输入)f).说明); return 输入(f, "38"); },
                f => 输入(f, "4"));
            Assert.False(取消可见);
            Assert.Equal("横坐标情况为6位整数，需要添加2个0凑为8位。", 说明[0]);
            Assert.Equal(说明[0], 说明[1]);
            Assert.Equal("A,412345.5,38123456.7,\r\nB,402345.1,38023456.2,", 框.Text);
        }

        // An 8-digit northing asks nothing; cancelling the easting prefix leaves the values.
        [Fact]
        public void 坐标整数位数_取消纵坐标前缀()
        {
            TextBox 框 = new TextBox { Text = "A 12345.1 38123456.7" };
            Ui.Run(() => TorvazaSys.文本框中坐标整数位数检查与添加(框), f => { ((frm数据输入)f).button取消.PerformClick(); return true; });
            Assert.Equal("A,12345.1,38123456.7,", 框.Text);
        }

        // U1 from a text box: 分隔符[0] (the comma) becomes 分隔符[1] (a space) before the split.
        [Fact]
        public void 文本框数据变为二维数组_逗号分隔()
        {
            // Slip: "\r\n" line ends left a '\r' on each row's last field.
            TextBox 框 = new TextBox { Multiline = true, Text = "A,1,2\r\nB 3 4" };
            Assert.Equal(new[,] { { "A", "1", "2" }, { "B", "3", "4" } }, TorvazaSys.文本框数据变为二维数组(框));
        }

        // Slips: a comma and a space (two spaces once unified) shifted the columns; a line of fewer
        // than three parts threw in 文本框行变为二维数组, whose "\r\n" lines kept a '\r'.
        [Fact]
        public void 文本框行_连续空格与短行()
        {
            TextBox 框 = new TextBox { Multiline = true, Text = "A, 1, 2\r\nB  3 4" };
            Assert.Equal(new[,] { { "A", "1", "2" }, { "B", "3", "4" } }, TorvazaSys.文本框数据变为二维数组(框));
            框.Text = "A 1 2\r\n";
            var 行 = typeof(TorvazaSys).GetMethod("文本框行变为二维数组", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(new[,] { { "A", "1", "2" }, { null, null, null } }, 行.Invoke(new TorvazaSys(), new object[] { 框 }));
        }

        // U9: the keypad returns what was keyed on OK (back-space, point, minus) and "" on cancel.
        [Fact]
        public void U9_数字小键盘()
        {
            string 结果 = null;
            Ui.Run(() => 结果 = TorvazaSys.数字小键盘(), f => 按(f, "1", "2", ".", "5", "←", "3", "-", "确定"));
            Assert.Equal("-12.3", 结果);
            Ui.Run(() => 结果 = TorvazaSys.数字小键盘(), f => 按(f, "7", "取消"));
            Assert.Equal("", 结果);
        }

        // U7: a matrix wider than 4 columns is shown transposed, with a leading row number.
        [Fact]
        public void U7_显示矩阵_转置()
        {
            TorvazaSys.显示矩阵(new double[,] { { 1, 2, 3, 4, 5 }, { 6, 7, 8, 9, 10 } });
            Form 窗 = Application.OpenForms.Cast<Form>().Last(f => f.Controls.OfType<DataGridView>().Any());
            try
            {
                DataTable dt = (DataTable)窗.Controls.OfType<DataGridView>().Single().DataSource;
                Assert.Equal(5, dt.Rows.Count);
                Assert.Equal(3, dt.Columns.Count);
                for (int r = 0; r < 5; r++)
                    Assert.Equal(new object[] { (r + 1).ToString(), (r + 1).ToString(), (r + 6).ToString() }, dt.Rows[r].ItemArray);
            }
            finally
            {
                窗.Close();
            }
        }

        // Slip: the bracketed value was parsed with its brackets, so the handler always threw.
        [Fact]
        public void 光标处数字毫米转英寸()
        {
            TorvazaSys 系统 = new TorvazaSys();
            BindingFlags 标志 = BindingFlags.NonPublic | BindingFlags.Instance;
            TextBox 代码 = (TextBox)typeof(TorvazaSys).GetField("txCode", 标志).GetValue(系统);
            Label 位置 = (Label)typeof(TorvazaSys).GetField("laCursorPosition", 标志).GetValue(系统);
            代码.Text = "G1 X254 Y10";
            位置.Text = "5 (2.5)";
            typeof(TorvazaSys).GetMethod("laCursorPosition_Click", 标志).Invoke(系统, new object[] { 位置, EventArgs.Empty });
            Assert.Equal("G1 X10.000 Y10", 代码.Text);
        }
    }
}
