using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>TorvazaSys utility jobs U1, U3–U8 (no dialogs) and the slips of the utilities issue.</summary>
    public class UtilityTests : IDisposable
    {
        private readonly string 目录 = Path.Combine(Path.GetTempPath(), "tz_util_" + Guid.NewGuid().ToString("N"));

        public UtilityTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(目录);
        }

        public void Dispose()
        {
            Directory.Delete(目录, true);
        }

        private string 文件(string 名, string 内容)
        {
            string 路径 = Path.Combine(目录, 名);
            File.WriteAllText(路径, 内容);
            return 路径;
        }

        // U1: a coordinate file with mixed separators becomes a number array.
        [Fact]
        public void U1_坐标文件得到二维数组()
        {
            double[,] a = TorvazaSys.坐标文件得到二维数组(文件("pts.txt", "1 2 3\r\n4,5\t6\r\n"));
            Assert.Equal(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, a);
            Assert.Equal(2, a.GetLength(0));
        }

        // Four columns: the first is the point name; runs of separators (full-width comma too) count once.
        [Fact]
        public void 多行串带点名_分隔符统一()
        {
            double[,] a = TorvazaSys.多行串转换为实数数组("P1  100，200 30\r\nP2 110\t210 31", out int 点数, out string[] 点名);
            Assert.Equal(2, 点数);
            Assert.Equal(new[] { "P1", "P2" }, 点名);
            Assert.Equal(new double[,] { { 100, 200, 30 }, { 110, 210, 31 } }, a);
        }

        // 单空格分隔行数据: each run of the given separators becomes one space (it only trimmed before).
        [Fact]
        public void 单空格分隔行数据_用给定分隔符()
        {
            string[] 行 = { " A,,1 ;2 ", "B\t3" };
            TorvazaSys.单空格分隔行数据(new[] { ",", ";", " " }, 行);
            Assert.Equal(new[] { "A 1 2", "B\t3" }, 行);
            Assert.Equal("x y", TorvazaSys.单空格分隔行数据(";", "x;;y"));
        }

        // Slips: two spaces between values gave an empty field, so columns shifted or the count grew.
        [Fact]
        public void 连续空格算一个分隔符()
        {
            Assert.Equal(new[] { "P1", "1", "2" }, TorvazaSys.串变一维数组(" P1  1 2"));
            Assert.Equal(3, TorvazaSys.字段数(文件("f.txt", "1  2 3\r\n")));
            Assert.Equal(new double[,] { { 1, 2, 3 } }, TorvazaSys.字符串数组To双精度数组(new[] { "P1  1 2  3" }, out string[] 名));
            string 去重后 = TorvazaSys.去重复坐标点0(1.0, 0.01, 文件("sp.txt", "1  0 0 10\r\n2 5 5 10\r\n"));
            Assert.Equal(new[] { "1,0,0,10", "2,5,5,10" }, File.ReadAllLines(去重后));
        }

        // Slip: the path helper gave the whole path, file name included, not its folder.
        [Fact]
        public void 取得文件路径_所在目录()
        {
            Assert.Equal(目录, TorvazaSys.取得文件路径(Path.Combine(目录, "a.txt")));
        }

        // U3: d:m:s text becomes packed d°mmss text; the name column stays.
        [Fact]
        public void U3_DMStoDpMS_点名NxEy()
        {
            string[,] 表 = { { "P1", "30:5:7", "112:30:15.5" }, { "P2", "8:15", "1:2:3" } };
            TorvazaSys.DMStoDpMS_点名NxEy(表);
            Assert.Equal(new[,] { { "P1", "30°0507", "112°30155" }, { "P2", "8°15", "1°0203" } }, 表);
        }

        // Slip: cells were closed with </tr>, so each cell began a new row.
        [Fact]
        public void 坐标DataTableToHtml_单元格以td结束()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("点名");
            dt.Columns.Add("X");
            dt.Rows.Add("P1", "12.5");
            string html = TorvazaSys.坐标DataTableToHtml(dt, "成果", "0.000", "0.000");
            Assert.Contains("<tr><td align=center>点名</td><td align=center>X</td></tr>", html);
            Assert.Contains("<tr><td align=right>P1</td><td align=right>12.5</td></tr></table>", html);
            Assert.Equal(2, html.Split(new[] { "</tr>" }, StringSplitOptions.None).Length - 1);
        }

        // U4: tabs and runs of spaces become one space, line breaks go.
        [Fact]
        public void U4_连续分隔符变一个空格()
        {
            Assert.Equal("a b cd", TorvazaSys.连续分隔符变一个空格("a \t b   c\r\nd"));
            Assert.Equal("AB12,x", TorvazaSys.全角转半角("ＡＢ１２，ｘ"));
        }

        // Slip: an item that was a substring of a kept one ("1" in "12") was dropped.
        [Fact]
        public void 去掉重复的字符串项_按整项比较()
        {
            Assert.Equal("12,1,3", TorvazaSys.去掉重复的字符串项(new[] { "12", "1", "12", "3" }));
            Assert.Equal(new[] { "ab", "b" }, TorvazaSys.去掉重复的字符串元素(new[] { "ab", "b", "ab" }));
        }

        // Slip: only the first decimal digit was matched ("1.2345" to 2 places gave "1.20345").
        [Fact]
        public void 取小数位_截取与补零()
        {
            Assert.Equal("x=1.23, y=2.50", TorvazaSys.取小数位("x=1.2345, y=2.5", 2));
        }

        // Slip: the pattern had w{2,} for \w{2,}, so an address ending in .org was missed.
        [Fact]
        public void 提取文本串中的邮箱_任意域名后缀()
        {
            string 源 = 文件("in.txt", "写信给 li.ming@survey.org 或 wang@abc.com，再 li.ming@survey.org");
            string 目标 = Path.Combine(目录, "out.txt");
            TorvazaSys.提取文本串中的邮箱(源, 目标);
            Assert.Equal(new[] { "li.ming@survey.org", "wang@abc.com" }, File.ReadAllLines(目标));
        }

        // Slip: duplicates were removed but the result was never sorted.
        [Fact]
        public void 字符串数组去冗余并排序_已排序()
        {
            Assert.Equal(new[] { "a", "b", "c" }, TorvazaSys.字符串数组去冗余并排序(new[] { "c", "a", "b", "a", "c" }));
        }

        // Slip: the ASCII comma was counted twice and the full-width comma never.
        [Fact]
        public void 是否逗号分隔符_数全角逗号()
        {
            Assert.True(TorvazaSys.是否逗号分隔符("1，2，3，4，5，6，7，8，9，10"));
            Assert.False(TorvazaSys.是否逗号分隔符("1 2 3"));
        }

        // Slip: closing quotes were turned into opening ones.
        [Fact]
        public void 全角逗号空格转半角_引号变半角()
        {
            Assert.Equal("他说\"好\",(对)'是'", TorvazaSys.全角逗号空格转半角("他说“好”， （对）‘是’"));
        }

        // U5: an observation file is read, its separators unified and blank lines dropped.
        [Fact]
        public void U5_标准化观测值文件()
        {
            string 路径 = 文件("obs.txt", "A,1,2\r\n\r\n  \r\nB 3\t\t4\r\n");
            Assert.Equal(new[] { "A 1 2", "B 3 4" }, TorvazaSys.标准化观测值文件(路径));
        }

        // Points closer than the distance limit (the plan distance, not an azimuth) are removed.
        [Fact]
        public void 去重复坐标点0_按平距和高差()
        {
            string 源 = 文件("pts.txt", "1 0 0 10\r\n2 3 4 10\r\n3 0.001 0 10.001\r\n");
            string 去重后 = TorvazaSys.去重复坐标点0(1.0, 0.01, 源);
            Assert.Equal(Path.Combine(目录, "pts_去重后.txt"), 去重后);
            Assert.Equal(new[] { "1,0,0,10", "2,3,4,10" }, File.ReadAllLines(去重后));
            Assert.Equal(new[] { "1->3" }, File.ReadAllLines(Path.Combine(目录, "pts_重复点.txt")));
            Assert.Equal(new[] { "3,0.001,0,10.001", "" }, File.ReadAllLines(Path.Combine(目录, "pts_去除的点.txt")));
        }

        // 备份文件: the copy lands beside the source as prefix + name; a second backup overwrites.
        [Fact]
        public void 备份文件_同目录加前缀()
        {
            string 源 = 文件("pts.txt", "1 2 3");
            Assert.Equal(new[] { 目录 + Path.DirectorySeparatorChar, "pts.txt", ".txt", "pts" }, TorvazaSys.绝对路径分项(源));
            string 目标 = TorvazaSys.备份文件(源, "bak_");
            Assert.Equal(Path.Combine(目录, "bak_pts.txt"), 目标);
            File.WriteAllText(源, "4 5 6");
            TorvazaSys.备份文件(源, "bak_");
            Assert.Equal("4 5 6", File.ReadAllText(目标));
        }

        // U6: differences of text times in seconds and minutes (now minus past).
        [Fact]
        public void U6_时间差()
        {
            Assert.Equal(90, TorvazaSys.最近与过去时间差秒("2024-03-02 10:00:00", "2024-03-02 09:58:30"), 6);
            Assert.Equal(-1.5, TorvazaSys.最近与过去时间差分("2024-03-02 09:58:30", "2024-03-02 10:00:00"), 6);
            Assert.Equal(new DateTime(2024, 3, 3, 0, 0, 10), TorvazaSys.时间加秒(new DateTime(2024, 3, 2, 23, 59, 40), 30));
        }

        // U7: values rounded half to even (0.125 -> 0.12, -0.375 -> -0.38), each followed by ", ".
        [Fact]
        public void U7_输出二维数组_四舍六入五成双()
        {
            string 路径 = Path.Combine(目录, "m.csv");
            TorvazaSys.输出二维数组(路径, new double[,] { { 0.125, 2.5 }, { 1.0, -0.375 } }, 2);
            Assert.Equal("0.12, 2.5, \n1, -0.38, \n", File.ReadAllText(路径));
        }

        // Slip: a number written without a point threw.
        [Fact]
        public void NumericToFormatString_无小数点()
        {
            Assert.Equal("  12.  ", TorvazaSys.NumericToFormatString("12", 5, 2));
            Assert.Equal(" 3.14 ", TorvazaSys.NumericToFormatString("3.14", 3, 3));
        }

        // U8: a started program is listed by name and id, then killed by name.
        [Fact]
        public void U8_列出并杀有名进程()
        {
            string 名 = "tzs" + (Process.GetCurrentProcess().Id % 100000);
            string 程序 = Path.Combine(目录, 名);
            File.Copy("/bin/sleep", 程序);
            Process 进程 = Process.Start(程序, "60");
            try
            {
                Thread.Sleep(300);
                string 列表 = TorvazaSys.列出所有进程名(Path.Combine(目录, "ps.txt"));
                Assert.Contains("\r\n" + 名 + 进程.Id + "\r\n", 列表);
                TorvazaSys.杀有名进程(名);
                Assert.True(进程.WaitForExit(5000));
            }
            finally
            {
                if (!进程.HasExited) 进程.Kill();
            }
        }

        // 全杀留一 kills all but one process of that name.
        [Fact]
        public void 全杀留一_留下一个()
        {
            string 名 = "tzk" + (Process.GetCurrentProcess().Id % 100000);
            string 程序 = Path.Combine(目录, 名);
            File.Copy("/bin/sleep", 程序);
            Process[] 进程 = { Process.Start(程序, "60"), Process.Start(程序, "60") };
            try
            {
                Thread.Sleep(300);
                TorvazaSys.全杀留一(名);
                Thread.Sleep(500);
                Assert.Single(进程, p => !p.HasExited);
            }
            finally
            {
                foreach (Process p in 进程) if (!p.HasExited) p.Kill();
            }
        }

        // 运行程序 starts the given program.
        [Fact]
        public void 运行程序_启动()
        {
            string 标记 = Path.Combine(目录, "ran.txt");
            string 脚本 = 文件("run.sh", "#!/bin/sh\necho ok > '" + 标记 + "'\n");
            Process.Start("chmod", "+x " + 脚本).WaitForExit();
            TorvazaSys.运行程序(脚本);
            for (int i = 0; i < 50 && !File.Exists(标记); i++) Thread.Sleep(100);
            Assert.True(File.Exists(标记));
        }
    }
}
