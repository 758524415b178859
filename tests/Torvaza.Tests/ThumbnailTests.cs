/*
 * Drives the thumbnail form frm缩略图 end to end through Ui.Run. Each test builds source images in a
 * fresh temp folder and lets 运行 show the form. It then sets the form's controls, clicks a button
 * and answers each message box in order, and finally checks the files written beside the sources.
 * The step list is strict, so each test also fixes how many message boxes appear, and a box that
 * never shows up fails Ui.Run's final step count.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torvaza.控件类库;
using Torvaza.图像;
using Xunit;

namespace Torvaza.Tests
{
    public class ThumbnailTests
    {
        /// <summary>Shows the form, lets first() fill it in and press a button, then the further steps,
        /// answers the closing message and closes the form.</summary>
        private static void 运行(Func<frm缩略图, bool> first, params Func<Form, bool>[] more)
        {
            // Created before Ui.Run so every step closure reaches this same instance and its named
            // controls, whatever form is on top.
            var f = new frm缩略图();
            // The first step ignores the form Ui.Run hands it and works on f. After the caller's
            // steps come one Ui.Ok for the closing message box and a last step that closes f, so
            // ShowDialog returns and Run can finish.
            var steps = new Func<Form, bool>[] { x => first(f) }.Concat(more)
                .Concat(new Func<Form, bool>[] { Ui.Ok, x => { f.Close(); return true; } }).ToArray();
            // disposed here, so the message box and file dialog it owned are let go before they are finalized
            Ui.Run(() => { using (f) f.ShowDialog(); }, steps);
        }

        private static bool 确定(Form f)
        {
            // Ui.Click only queues the click, so this step returns true before the handler runs,
            // and any message box it opens is taken by the following steps.
            return Ui.Click(Ui.Get<Button>(f, "button1"));
        }

        private static void 文件夹(frm缩略图 f, string dir)
        {
            // The folder path box sits inside the torvazaFW composite control; Single fails the
            // test unless that control holds exactly one TextBox.
            Ui.All(Ui.Get<Ldyh控件>(f, "torvazaFW")).OfType<TextBox>().Single().Text = dir;
        }

        [Fact]
        public void Batch_HalvesEveryJpgInTheFolderTree()
        {
            string dir = Ui.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            ImageTests.图(dir, "a.JPG", 80, 60, 4, ImageFormat.Jpeg);
            ImageTests.图(Path.Combine(dir, "sub"), "b.JPG", 40, 30, 4, ImageFormat.Jpeg);
            运行(f =>
            {
                文件夹(f, dir);
                Ui.Get<CheckBox>(f, "是否目录树").Checked = true;
                return 确定(f);
            });
            // Both images are halved, 80×60 to 40×30 and 40×30 to 20×15, and the output in sub
            // shows that the folder-tree box made the walk recursive.
            using (var a = new Bitmap(Path.Combine(dir, "a(1500).jpg")))
            using (var b = new Bitmap(Path.Combine(dir, "sub", "b(1500).jpg")))
            {
                Assert.Equal(new Size(40, 30), a.Size);
                Assert.Equal(new Size(20, 15), b.Size);
            }
        }

        [Theory]
        [InlineData(false, 1)]  // no folder chosen: only the closing message
        [InlineData(true, 2)]   // no *.JPG in the folder: told so first
        public void Batch_WithoutFolderOrFiles_MakesNothing(bool 选定, int 消息数)
        {
            string dir = Ui.TempDir();
            ImageTests.图(dir, "a.png", 20, 20, 4, ImageFormat.Png);
            运行(f =>
            {
                文件夹(f, 选定 ? dir : "");
                return 确定(f);
            }, Enumerable.Repeat<Func<Form, bool>>(Ui.Ok, 消息数 - 1).ToArray());
            // Only the source PNG remains, so neither case wrote an output file.
            Assert.Equal(new[] { "a.png" }, Directory.GetFiles(dir).Select(Path.GetFileName));
        }

        [Fact]
        public void Batch_OverwriteKeepsThePngFormatAndTheOriginalOnASecondRun()
        {
            string dir = Ui.TempDir();
            ImageTests.图(dir, "p.PNG", 80, 60, 4, ImageFormat.Png);
            // Two runs on the same file; the checks below show the second run neither shrank it to
            // a quarter nor replaced the 80×60 backup.
            for (int i = 0; i < 2; i++)
                运行(f =>
                {
                    文件夹(f, dir);
                    Ui.Get<ComboBox>(f, "原扩展名").Text = "PNG";
                    Ui.Get<CheckBox>(f, "是否覆盖原图").Checked = true;
                    return 确定(f);
                });
            string p = Path.Combine(dir, "p.PNG");
            // 0x89 is the first byte of the PNG signature, so the overwritten file is still a PNG
            // and not a JPEG under a .PNG name.
            Assert.Equal(0x89, File.ReadAllBytes(p)[0]);
            using (var b = new Bitmap(p)) Assert.Equal(new Size(40, 30), b.Size);
            using (var b = new Bitmap(p + ".bak")) Assert.Equal(new Size(80, 60), b.Size);
        }

        [Fact]
        public void Single_WithoutAFile_WarnsBeforeTheClosingMessage()
        {
            // The extra Ui.Ok answers the missing-file warning; 运行 then supplies the Ok for the
            // closing message.
            运行(f =>
            {
                Ui.Get<RadioButton>(f, "单张").Checked = true;
                return 确定(f);
            }, Ui.Ok);
        }

        [Fact]
        public void Single_ChosenInTheDialog_QuantizedIntoThePixelBox()
        {
            string dir = Ui.TempDir();
            string src = ImageTests.图(dir, "s.jpg", 100, 60, 4, ImageFormat.Jpeg);
            运行(f =>
            {
                Ui.Get<RadioButton>(f, "单张").Checked = true;
                Ui.Get<RadioButton>(f, "放大").Checked = true;
                Ui.Get<TextBox>(f, "比例").Text = "1";
                Ui.Get<CheckBox>(f, "是否按像素压缩").Checked = true;
                Ui.Get<TextBox>(f, "长度").Text = "30";
                Ui.Get<TextBox>(f, "宽度").Text = "20";
                Ui.Get<ComboBox>(f, "ExtendName").Text = "png";
                // QPath opens the file dialog; the next steps type src into it and then press 确定.
                return Ui.Click(Ui.Get<Button>(f, "QPath"));
            }, Ui.PickFile(src), 确定);
            using (var b = new Bitmap(Path.Combine(dir, "s(1500).png")))
            {
                // 30 / 100 binds before 20 / 60
                Assert.Equal(new Size(30, 18), b.Size);
                // An 8-bit indexed format means the saved PNG is palette based, i.e. quantized.
                Assert.Equal(PixelFormat.Format8bppIndexed, b.PixelFormat);
            }
        }
    }
}
