/*
 * Covers byte-size formatting, HTML stripping, a unique random number generator reached by
 * reflection through its full type name, and batch file renaming. 文件夹 fills a temp folder with
 * files whose content is their own name. 内容 lists it as name=content in ordinal order, so each
 * renamed file can be traced back to where it came from.
 */
using System;
using System.IO;
using System.Linq;
using Torvaza.TorvazaWindowsApplication;
using Xunit;

namespace Torvaza.Tests
{
    public class MiscTests
    {
        [Fact]
        public void ConvertBytes()
        {
            // 1207959552 bytes = 1.125 GB (1024³): the midpoint goes away from zero
            Assert.Equal(1.13m, Utility.ConvertBytes("1207959552", 3));
        }

        [Fact]
        public void StripHTML_DropsTagsAndScriptsDecodesEntities()
        {
            Assert.Equal("Hello   World&\"x\"", studyClass.StripHTML("<p class='a'>Hello&nbsp;<b>World</b></p><script>alert(1)</script>&amp;&quot;x&quot;"));
            // &lt; and &gt; decode to brackets that are then removed
            Assert.Equal("b", studyClass.StripHTML("&lt;b&gt;"));
        }

        // Slips: a script over several lines kept its body; a hyphenated attribute or an unquoted value
        // with '/' or '.' kept its tag; words after a stray '<' were tried every way they split.
        [Fact]
        public void StripHTML_多行脚本_属性_散落的小于号()
        {
            Assert.Equal("ab", studyClass.StripHTML("a<script>\nvar x = 1;\n</script>b"));
            Assert.Equal("ad", studyClass.StripHTML("<div data-x=\"1\">a</div><a href=b/c.html>d</a>"));
            string 正文 = "if a<b then the sum of all the values is ok and the next one is too";
            // Runs as a task with a 10-second wait, so a strip that runs too long on the stray '<'
            // fails the test instead of hanging it.
            var 剥 = System.Threading.Tasks.Task.Run(() => studyClass.StripHTML(正文));
            Assert.True(剥.Wait(10000));
            Assert.Equal(正文.Replace("<", ""), 剥.Result);
        }

        // Slips: 0 was never drawn (unfilled slots held 0), and a count the range can't hold drew for ever.
        [Fact]
        public void GetSortedUniqueInts_含零_数目过多()
        {
            Type 类 = typeof(Utility).Assembly.GetType("RandomUtilities.UniqueRandomNumbers");
            object 随机 = Activator.CreateInstance(类, true);
            var 取 = 类.GetMethod("GetSortedUniqueInts");
            // Three numbers from −1 up to but not including 2 can only be −1, 0 and 1, sorted.
            // Asking for four from the same range must throw, and Invoke wraps the
            // ArgumentOutOfRangeException in a TargetInvocationException.
            Assert.Equal(new[] { -1, 0, 1 }, (System.Collections.ObjectModel.Collection<int>)取.Invoke(随机, new object[] { 3, -1, 2 }));
            var 异常 = Assert.Throws<System.Reflection.TargetInvocationException>(() => 取.Invoke(随机, new object[] { 4, -1, 2 }));
            Assert.IsType<ArgumentOutOfRangeException>(异常.InnerException);
        }

        private static string 文件夹(params string[] names)
        {
            string dir = Ui.TempDir();
            foreach (string n in names) File.WriteAllText(Path.Combine(dir, n), n);
            return dir;
        }

        private static string[] 内容(string dir)
        {
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetFileName(f) + "=" + File.ReadAllText(f)).ToArray();
        }

        [Theory]
        [InlineData(true, "图1.txt=a.txt", "图2.txt=b.txt", "图3.dat=c.dat")]
        [InlineData(false, "图1.dat=c.dat", "图2.txt=b.txt", "图3.txt=a.txt")]
        public void 批量更名文件名_NumbersInSortedOrder(bool 顺序, string f1, string f2, string f3)
        {
            string dir = 文件夹("b.txt", "c.dat", "a.txt");
            // With 顺序 true the files are numbered in ascending name order (a.txt, b.txt, c.dat),
            // and with false in descending order; each keeps its extension and content.
            文件更名.批量更名文件名("图{0}", dir, 顺序);
            Assert.Equal(new[] { f1, f2, f3 }, 内容(dir));
        }

        [Fact]
        public void 批量更名文件名_WithoutOrder_NumbersEveryFile()
        {
            string dir = 文件夹("x.txt", "y.txt");
            文件更名.批量更名文件名("No{0:00}", dir);
            var got = 内容(dir);
            Assert.Equal(new[] { "No01.txt", "No02.txt" }, got.Select(s => s.Split('=')[0]));
            // "No01.txt" is 8 characters, so the rest is "=" followed by the old name. These are
            // compared sorted, so the order in which the files were numbered does not matter.
            Assert.Equal(new[] { "=x.txt", "=y.txt" }, got.Select(s => s.Substring(8)).OrderBy(s => s));
        }

        [Fact]
        public void 批量更名文件名_FolderDialogCancelled_DoesNothing()
        {
            // Cancelling the folder dialog must return without renaming anything or throwing.
            Ui.Run(() => 文件更名.批量更名文件名("图{0}", true),
                f => Ui.Click(Ui.All(f).OfType<System.Windows.Forms.Button>().First(b => b.Text == "Cancel")));
        }
    }
}
