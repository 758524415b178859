/*
 * Holds the Ui helpers for the form-driving tests, plus window tests for the zoom helper,
 * back-colour spreading and the TorvazaConst utilities. Ui.Run runs a call that shows modal
 * windows while a Windows Forms timer ticks inside those windows' message loops. On each tick it
 * hands the topmost open form to the next step. Steps find controls by name through All and Get
 * and act through Click, Ok and PickFile. The AutoZoom tests record a panel's layout, resize the
 * panel, rescale it, and check the new bounds against the size ratios.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torvaza.TorvazaWindowsApplication;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>Drives the modal windows a call opens: each step gets the topmost form until it takes it.</summary>
    internal static class Ui
    {
        /// <summary>
        /// Each step receives the topmost form and returns true once it has dealt with it, or false
        /// to be offered a form again on later ticks; steps are used strictly in order.
        /// </summary>
        public static void Run(Action body, params Func<Form, bool>[] steps)
        {
            int next = 0, seen = 0;
            Form last = null;
            // A Windows Forms timer ticks on this thread, so it fires only while body pumps
            // messages, for example inside ShowDialog or a message box.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (top == null) return;
                // A new top form restarts the count, and it must stay on top for three ticks
                // (about 300 ms) before any step sees it, which gives it time to load.
                if (top != last) { last = top; seen = 0; }
                if (++seen < 3) return;
                // After a step succeeds, last is cleared, so even the same form waits three more
                // ticks before the next step. A form that no step accepts is closed after about 30
                // s so the test cannot hang.
                if (next < steps.Length && steps[next](top)) { next++; last = null; }
                else if (seen > 300) top.Close();
            };
            timer.Start();
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Fails unless every step was used, for example when an expected message box never
            // appeared.
            Assert.Equal(steps.Length, next);
        }

        public static IEnumerable<Control> All(Control c)
        {
            // Depth-first, each control before its children, so Get also finds controls nested in
            // panels or composite controls.
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control z in All(k)) yield return z;
            }
        }

        public static T Get<T>(Control c, string name) where T : Control
        {
            // First throws when no control of that type and name exists, failing the test at that
            // point.
            return All(c).OfType<T>().First(k => k.Name == name);
        }

        /// <summary>Clicks after the current timer tick, so a modal window it opens is driven too.</summary>
        public static bool Click(Button b)
        {
            // BeginInvoke queues the click on the control's thread. The current tick therefore
            // finishes first, and a modal dialog opened by the click runs under Run's timer
            // instead of blocking this step.
            b.BeginInvoke((Action)b.PerformClick);
            return true;
        }

        /// <summary>A message box: click its first button (OK).</summary>
        public static bool Ok(Form f)
        {
            // Matched by type name only. For any other form, && stops before Click and false is
            // returned, so Run keeps waiting.
            return f.GetType().Name == "MessageBoxForm" && Click(All(f).OfType<Button>().First());
        }

        /// <summary>A file dialog: type the path into the file name box and press Open
        /// (after the dialog's thumbnail thread has had time to finish).</summary>
        public static Func<Form, bool> PickFile(string path)
        {
            // The counter belongs to this one delegate and only advances while a DialogForm is on
            // top, so the path is typed on its twelfth call, about 1.2 s after Run first offers
            // the dialog.
            int waited = 0;
            return f =>
            {
                if (f.GetType().Name != "DialogForm" || ++waited < 12) return false;
                // The editable drop-down combo box is taken to be the file-name box.
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                return Click(All(f).OfType<Button>().First(b => b.Text == "Open"));
            };
        }

        public static string TempDir()
        {
            // A GUID name keeps runs apart; this helper does not delete the folder afterwards.
            string d = Path.Combine(Path.GetTempPath(), "torvaza_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
    }

    public class WindowTests
    {
        /// <summary>
        /// A 400×300 panel holding a button, a nested panel with a label, and a text box named
        /// fixedW for the fixed-width case.
        /// </summary>
        private static Panel 面板()
        {
            var p = new Panel { Width = 400, Height = 300 };
            p.Controls.Add(new Button { Name = "b", Left = 40, Top = 30, Width = 80, Height = 20 });
            var inner = new Panel { Name = "inner", Left = 200, Top = 100, Width = 100, Height = 100 };
            inner.Controls.Add(new Label { Name = "l", Left = 10, Top = 20, Width = 50, Height = 10 });
            p.Controls.Add(inner);
            p.Controls.Add(new TextBox { Name = "fixedW", Left = 10, Top = 200, Width = 60, Height = 20 });
            return p;
        }

        [Fact]
        public void AutoZoom_ScalesNestedControls_KeepsFixedWidth()
        {
            var p = 面板();
            var z = new AutoZoomContrlsOfWindows();
            z.PropertyOfControl.Add(new AutoZoomContrlsOfWindows.PropertyOfControls { ctrName = "fixedW", ctrWidthIsFixed = true });
            // Records the layout at 400×300; SetControls after the resize scales from it by
            // 800/400 = 2 across and 450/300 = 1.5 down, so the button's (40, 30, 80, 20) becomes
            // (80, 45, 160, 30).
            z.SetWidthAndHeightOfWindows(p, false);
            p.Width = 800; p.Height = 450;
            z.SetControls(p, false);
            var b = p.Controls["b"];
            Assert.Equal(new Rectangle(80, 45, 160, 30), b.Bounds);
            var l = p.Controls["inner"].Controls["l"];
            // The nested label scales by the panel's ratios, not by a ratio of the inner panel:
            // (10, 20, 50, 10) becomes (20, 30, 100, 15).
            Assert.Equal(new Rectangle(20, 30, 100, 15), l.Bounds);
            var t = p.Controls["fixedW"];
            Assert.Equal(60, t.Width);
            // Only the width stays fixed for fixedW; its position still scales, 10 × 2 = 20 and
            // 200 × 1.5 = 300.
            Assert.Equal(20, t.Left);
            Assert.Equal(300, t.Top);
        }

        [Fact]
        public void AutoZoom_HeightRatioLeavesOutThePicture()
        {
            var p = 面板();
            p.Height = 600;
            // This picture box's 100 px height is what the ratio below subtracts when the layout
            // is recorded with true.
            p.Controls.Add(new PictureBox { Name = "pic", Left = 0, Top = 500, Width = 100, Height = 100 });
            var z = new AutoZoomContrlsOfWindows();
            z.SetWidthAndHeightOfWindows(p, true);
            p.Height = 850;
            z.SetControls(p, false);
            // (850 - 100) / (600 - 100) = 1.5, while 850 / 600 would give 1.4167
            Assert.Equal(45, p.Controls["b"].Top);
            // surface layer only: the nested label keeps its place
            Assert.Equal(20, p.Controls["inner"].Controls["l"].Top);
        }

        [Fact]
        public void SameBackColor_SpreadsToNestedControlsExceptExcluded()
        {
            var p = 面板();
            var refer = new Panel { BackColor = Color.Gold };
            Control skip = p.Controls["b"];
            skip.BackColor = Color.Navy;
            // The reference panel's Gold goes to p and down through the nested panel to its label,
            // while the button in the exclusion list keeps Navy.
            AutoZoomContrlsOfWindows.SameBackColorOrImage(refer, p, new[] { skip });
            Assert.Equal(Color.Gold, p.BackColor);
            Assert.Equal(Color.Gold, p.Controls["inner"].Controls["l"].BackColor);
            Assert.Equal(Color.Navy, skip.BackColor);
        }

        [Fact]
        public void MonthEndDates()
        {
            // 2024 is a leap year, so February ends on the 29th; the December case checks the last
            // month of a year.
            Assert.Equal(new DateTime(2024, 2, 29), TorvazaConst.MonthEndDate1("2024-02-10"));
            Assert.Equal(new DateTime(2023, 12, 31), TorvazaConst.MonthEndDate1("2023-12-05"));
            DateTime t = DateTime.Today;
            // The parameterless overload is checked against the end of today's month, computed
            // here from DaysInMonth.
            Assert.Equal(new DateTime(t.Year, t.Month, DateTime.DaysInMonth(t.Year, t.Month)), TorvazaConst.MonthEndDate());
        }

        [Fact]
        public void SelectFontName_ListsEveryFamilyFollowedByComma()
        {
            string s = TorvazaConst.SelectFontName();
            // The string ends with a comma, so Split leaves an empty last part. Taking one part
            // per family and adding the comma back compares the names in order.
            Assert.Equal(FontFamily.Families.Select(f => f.Name + ","), s.Split(',').Take(FontFamily.Families.Length).Select(n => n + ","));
            Assert.EndsWith(",", s);
        }

        [Fact]
        public void SaveAsBitmap_AndScaled()
        {
            string d = Ui.TempDir();
            var f = new Form { Width = 500, Height = 400 };
            var p = new Panel { Width = 301, Height = 200, BackColor = Color.Red };
            f.Controls.Add(p);
            // Shown so the panel has a handle and is laid out before it is saved as an image.
            f.Show();
            TorvazaConst.SaveAsBitmap(p, Path.Combine(d, "a.png"));
            TorvazaConst.SaveAsScaledBitmap(p, Path.Combine(d, "b.png"), 0.5);
            f.Close();
            using (var a = new Bitmap(Path.Combine(d, "a.png")))
            using (var b = new Bitmap(Path.Combine(d, "b.png")))
            {
                Assert.Equal(new Size(301, 200), a.Size);
                // The centre pixel carries the panel's red back colour.
                Assert.Equal(Color.Red.ToArgb(), a.GetPixel(150, 100).ToArgb());
                // 150.5 rounds to the even 150
                Assert.Equal(new Size(150, 100), b.Size);
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(75, 50).ToArgb());
            }
        }

        [Fact]
        public void 输入数据框_ShowsPromptAndReturnsTypedText()
        {
            string got = null, prompt = null;
            Ui.Run(() => got = TorvazaConst.输入数据框("请输入高程"), f =>
            {
                prompt = Ui.All(f).OfType<Label>().Single().Text;
                Ui.All(f).OfType<TextBox>().Single().Text = "123.5";
                // Closes the box without pressing any button; the assertion below shows the typed
                // text is still returned.
                f.Close();
                return true;
            });
            Assert.Equal("请输入高程", prompt);
            Assert.Equal("123.5", got);
        }

        [Fact]
        public void TextForms_ShowContentAndReturnTypedText()
        {
            string shown = null, typed = null;
            Form kept = null;
            Ui.Run(() => TorvazaConst.MessageTextBox("标题", "第一行\r\n第二行"), f =>
            {
                // Title and text box content are joined so one assertion checks both.
                shown = f.Text + "|" + Ui.All(f).OfType<TextBox>().Single().Text;
                f.Close();
                return true;
            });
            Assert.Equal("标题|第一行\r\n第二行", shown);
            Ui.Run(() => kept = TorvazaConst.独立窗体("T", "内容", 300, 200), f => { f.Close(); return true; });
            // 独立窗体 returns its form, whose text box is still readable after the step closed it.
            Assert.Equal("内容", kept.Controls.OfType<TextBox>().Single().Text);
            Ui.Run(() => typed = TorvazaConst.得到文本框字符串("输入", 300, 200), f =>
            {
                Ui.All(f).OfType<TextBox>().Single().Text = "abc";
                f.Close();
                return true;
            });
            Assert.Equal("abc", typed);
        }
    }
}
