/*
 * Static helpers for a Windows Forms application: they convert display DPI to dots per millimetre,
 * compute month boundary dates, detect duplicate process instances and toggle a registry autorun
 * value through the Windows Script Host shell. They also build ad hoc modal text and input
 * dialogs, list installed font families, render controls to image files and launch a browser with
 * a URL. The class has no fields, so nothing is shared between calls, and each DPI property
 * queries the display again through TorvazaApplicationAPI.GetDisplayDpi. The dialog helpers block
 * on ShowDialog, so any text they return is read only after the user closes the window.
 */
namespace Torvaza.TorvazaWindowsApplication {
    using System;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Diagnostics;
    using IWshRuntimeLibrary;
    
    
    public static class TorvazaConst {
        
        /// <summary>
        /// Divides dots per inch by 25.4 millimetres per inch; a 96 dpi display gives about 3.78
        /// dots per millimetre.
        /// </summary>
        public static float DpiToDpmmX {
            get {
                int dpiX = 0;
                int dpiY = 0;
                TorvazaApplicationAPI.GetDisplayDpi(ref dpiX, ref dpiY);
                return ((float) dpiX) / 25.4f;
            }
        }
        
        /// <summary>
        /// Same conversion as the X property but using the vertical DPI.
        /// </summary>
        public static float DpiToDpmmY {
            get {
                int dpiX = 0;
                int dpiY = 0;
                TorvazaApplicationAPI.GetDisplayDpi(ref dpiX, ref dpiY);
                return ((float) dpiY) / 25.4f;
            }
        }
        
        /// <summary>
        /// Computes exactly the same value as DpiToDpmmX.
        /// </summary>
        public static float DpmmX {
            get {
                int dpiX = 0;
                int dpiY = 0;
                TorvazaApplicationAPI.GetDisplayDpi(ref dpiX, ref dpiY);
                return ((float) dpiX) / 25.4f;
            }
        }
        
        public static float DpmmY {
            get {
                int dpiX = 0;
                int dpiY = 0;
                TorvazaApplicationAPI.GetDisplayDpi(ref dpiX, ref dpiY);
                return ((float) dpiY) / 25.4f;
            }
        }
        
        /// <summary>
        /// DateSerial treats day 0 as the last day of the previous month, so asking for day 0 of
        /// next month gives the last day of this month. In a leap-year February it yields the 29th,
        /// and in month 12 the month 13 rolls over into the next year first.
        /// </summary>
        public static DateTime MonthEndDate() {
            DateTime today = DateAndTime.Today;
            return DateAndTime.DateSerial(DateAndTime.Year(today), DateAndTime.Month(today) + 1, 0);
        }
        
        /// <summary>
        /// Conversion.Str puts a leading space before non-negative numbers, hence the Trim calls.
        /// The month is not zero-padded, so March gives "3".
        /// </summary>
        public static string MonthFirstDate() {
            DateTime today = DateAndTime.Today;
            return Conversion.Str(DateAndTime.Year(today)).Trim() + "<year-month separator>" + Conversion.Str(DateAndTime.Month(today)).Trim() + "<first-day suffix>";
        }
        
        /// <summary>
        /// DateTime.Parse uses the current culture and throws on null or unparsable text.
        /// </summary>
        public static DateTime MonthEndDate1(string Date1) {
            DateTime date = DateTime.Parse(Date1);
            return DateAndTime.DateSerial(DateAndTime.Year(date), DateAndTime.Month(date) + 1, 0);
        }
        
        public static string MonthFirstDate1(string Date1) {
            DateTime date = DateTime.Parse(Date1);
            return Conversion.Str(DateAndTime.Year(date)).Trim() + "<year-month separator>" + Conversion.Str(DateAndTime.Month(date)).Trim() + "<first-day suffix>";
        }
        
        /// <summary>
        /// RGB packs the colour as red + green*256 + blue*65536, so these channels give 12246912.
        /// </summary>
        public static int SelectColor() {
            return Information.RGB(128, 223, 186);
        }
        
        /// <summary>
        /// The name lookup includes the current process, so a count of 2 means one other copy is
        /// running. Any higher count reports how many were found. Both cases end the application
        /// through EndApp.
        /// </summary>
        private static bool CheckSingleInstance() {
            Process process = Process.GetCurrentProcess();
            string processName = process.ProcessName;
            Process[] processArray = Process.GetProcessesByName(processName);
            if (processArray.Length == 2) {
                MessageBox.Show("<already running message>");
                ProjectData.EndApp();
                return false;
            }
            if (processArray.Length > 2) {
                MessageBox.Show("<instance count prefix>" + processArray.Length.ToString() + "<instance count suffix>");
                ProjectData.EndApp();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Visual styles and text rendering are configured only when no other copy is running.
        /// SetCompatibleTextRenderingDefault throws if a window has already been created, so this
        /// must run before any form is shown.
        /// </summary>
        private static bool IsAnotherInstanceRunning() {
            bool running = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1;
            if (running) {
                return true;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            return false;
        }
        
        /// <summary>
        /// Reads the install folder from the value under LdREGRoot and appends exeFileName with no
        /// separator, so the stored folder must end in one. Enabling writes that path to runKey and
        /// disabling deletes runKey. Any COM error, such as a missing value or denied access, is
        /// shown in a message box and swallowed.
        /// </summary>
        public static void AutoExe(string LdREGRoot, string exeFileName, bool isAutoExe) {
            WshShell shell = new WshShellClass();
            object value = "";
            // RegWrite takes both the value and its type by reference, so they are held in object
            // variables.
            object valueType = "<registry value type>";
            string runKey = "<auto run registry value>";
            try {
                if (isAutoExe) {
                    string exePath = shell.RegRead(LdREGRoot + "<install path value>").ToString() + exeFileName;
                    value = exePath;
                    shell.RegWrite(runKey, ref value, ref valueType);
                } else {
                    string exePath = shell.RegRead(LdREGRoot + "<install path value>").ToString() + exeFileName;
                    shell.RegDelete(runKey);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }
        
        /// <summary>
        /// The text box is made 10 pixels smaller than the form's outer size, which includes the
        /// border and title bar. ShowDialog blocks, so the returned form has already been closed by
        /// the user.
        /// </summary>
        public static Form 独立窗体(string windowsTitle, string txtboxContent, int 宽度, int 高度) {
            Form form = new Form();
            TextBox box = new TextBox();
            form.Width = 宽度;
            form.Height = 高度;
            form.MaximizeBox = false;
            form.Text = windowsTitle;
            form.StartPosition = FormStartPosition.CenterScreen;
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.Width = form.Width - 10;
            box.Height = form.Height - 10;
            form.Controls.Add(box);
            box.Text = txtboxContent;
            form.ShowDialog();
            return form;
        }
        
        /// <summary>
        /// Shows an empty editable box and returns whatever the user typed once the dialog is
        /// closed.
        /// </summary>
        public static string 得到文本框字符串(string 文本框标题, int 宽度, int 高度) {
            Form form = new Form();
            TextBox box = new TextBox();
            form.Width = 宽度;
            form.Height = 高度;
            form.MaximizeBox = false;
            form.Text = 文本框标题;
            form.StartPosition = FormStartPosition.CenterScreen;
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.Width = form.Width - 10;
            box.Height = form.Height - 10;
            form.Controls.Add(box);
            form.ShowDialog();
            return box.Text;
        }
        
        public static void MessageTextBox(string windowsTitle, string txtboxContent) {
            Form form = new Form();
            TextBox box = new TextBox();
            form.Width = 400;
            form.Height = 200;
            form.MaximizeBox = false;
            form.Text = windowsTitle;
            form.StartPosition = FormStartPosition.CenterScreen;
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.Width = form.Width - 10;
            box.Height = form.Height - 10;
            // The selection length is set before the text is assigned.
            box.SelectionLength = 1;
            form.Controls.Add(box);
            box.Text = txtboxContent;
            form.ShowDialog();
        }
        
        /// <summary>
        /// The label height comes out as 115 whatever form.Top is: (Top+145) - (Top+20) - 10.
        /// </summary>
        public static string 输入数据框(string 提示) {
            Form form = new Form();
            TextBox box = new TextBox();
            Label label = new Label();
            label.Text = 提示;
            form.Width = 400;
            form.Height = 200;
            form.MaximizeBox = false;
            form.Text = "请输入";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Icon = null;
            label.Top = form.Top + 20;
            label.Left = form.Left + 10;
            label.Width = form.Width - 30;
            form.Controls.Add(label);
            box.Top = form.Top + 145;
            box.Left = form.Left + 10;
            box.Width = form.Width - 40;
            box.Height = 10;
            box.SelectionLength = 1;
            form.Controls.Add(box);
            label.Height = box.Top - label.Top - 10;
            form.ShowDialog();
            return box.Text;
        }
        
        /// <summary>
        /// Returns the family names joined with commas, including a trailing comma. If no families
        /// are installed, the result is an empty string.
        /// </summary>
        public static string SelectFontName() {
            string str = "";
            FontFamily[] families = FontFamily.Families;
            for (int i = 0; i < families.Length; i++) {
                FontFamily family = families[i];
                str = str + family.Name + ",";
            }
            return str;
        }
        
        /// <summary>
        /// The control is drawn at its own pixel size into a new bitmap, which is disposed after
        /// saving.
        /// </summary>
        public static void SaveAsBitmap(Control control, string fileName) {
            Bitmap image = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(image, new Rectangle(0, 0, control.Width, control.Height));
            image.Save(fileName);
            image.Dispose();
        }
        
        /// <summary>
        /// Convert.ToInt32 rounds halves to even: a 101-pixel width at scale 0.5 gives 50.5, which
        /// becomes 50. The resize is done by constructing a new bitmap from the full-size capture.
        /// </summary>
        public static void SaveAsScaledBitmap(Control control, string fileName, double scale) {
            using (Graphics graphics = control.CreateGraphics()) {
                using (Bitmap bitmap = new Bitmap(control.Width, control.Height)) {
                    control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                    Size size = new Size {
                        Height = Convert.ToInt32((double) (control.Height * scale)),
                        Width = Convert.ToInt32((double) (control.Width * scale))
                    };
                    using (Bitmap bitmap2 = new Bitmap(bitmap, size)) {
                        bitmap2.Save(fileName);
                    }
                }
            }
        }
        
        /// <summary>
        /// The URL is wrapped in quotes, and any embedded double quote is replaced with %22 so it
        /// cannot end the quoted argument early. A null URL starts the program with no arguments.
        /// </summary>
        public static void 打开网页(string strUrl) {
            Process process = new Process();
            process.StartInfo.FileName = "<browser program>";
            process.StartInfo.Arguments = strUrl == null ? null : "\"" + strUrl.Replace("\"", "%22") + "\"";
            process.Start();
        }
    }
}
