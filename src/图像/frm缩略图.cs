/*
 * Resizes images, either every file matching a chosen source format in a folder (optionally with
 * subfolders) or a single picked file, by passing each to 图像.图像缩容 with a scale factor and, if
 * requested, pixel dimensions. button1_Click sets the search pattern and output format in instance
 * fields and then hands off to the batch or single-file routine. 生成缩略图 reads those fields and the
 * current control values to choose the output path and factor. The radio-button handlers enable
 * only the inputs that belong to the selected mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
#region 引入类库
using Torvaza;
using Torvaza.控件类库;
#endregion
using Torvaza.torvazaDirectoryFile;
namespace Torvaza.图像
{
    public class frm缩略图 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Ldyh控件 torvazaFW;
        private Button button1;
        private TextBox 比例;
        private Label label1;
        private ComboBox 原扩展名;
        private RadioButton 批量;
        private RadioButton 单张;
        private CheckBox 是否目录树;
        private ToolTip toolTip1;
        private TextBox 文件路径;
        private Button QPath;
        private TextBox 宽度;
        private Label label3;
        private TextBox 长度;
        private Label label2;
        private GroupBox groupBox1;
        private CheckBox 是否按像素压缩;
        private ComboBox ExtendName;
        private Label label4;
        private CheckBox 是否覆盖原图;
        private Label label5;
        private TextBox 后缀;
        private GroupBox groupBox2;
        private RadioButton 缩小;
        private RadioButton 放大;
        private Label label6;

        public frm缩略图()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Set on each click and read by 生成缩略图; overwrite mode reassigns 拓展名, and that value then
        /// holds for the rest of the batch.
        /// </summary>
        private string 搜索模式;
        private string 拓展名;
        /// <summary>
        /// Recomputed from the text box for every file, so the reciprocal is never applied twice.
        /// </summary>
        private double 缩放倍数;
        private void button1_Click(object sender, EventArgs e)
        {
            // Builds the search pattern from the source format, e.g. "JPG" gives "*.JPG"; the
            // overwrite path later splits this on '.'.
            搜索模式 = "*." + 原扩展名.Text.Trim();
            拓展名 = ExtendName.Text.Trim();

            // 批量 and 单张 share the form as their container, so WinForms keeps them mutually
            // exclusive.
            if (批量.Checked)
            {
                得到文件夹下缩略图路径串();
            }
            else if (单张.Checked)
            {
                单张生成缩略图();
            }

            // Shown after either branch, even when the single-file path has already returned with
            // its own warning.
            MessageBox.Show("处理完成");
        }
        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="原图路径"></param>
        private string 生成缩略图(string 原图路径)
        {
            string 缩略图路径 = "";

            if (是否覆盖原图.Checked)
            {
                缩略图路径 = 原图路径;
                FileInfo 原图 = new FileInfo(原图路径);
                // The original is renamed to name + ".bak" in the same folder (a .bak left by an
                // earlier run already holds the original and is kept), and 原图路径 now points at it, so
                // the resize reads from the .bak file and writes to the original path.
                if (!File.Exists(原图路径 + ".bak"))
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.RenameFile(原图路径, 原图.Name + ".bak");
                }
                原图路径 = 原图路径 + ".bak";
                // When overwriting, the output format is taken from the source pattern, e.g.
                // "*.JPG" gives "JPG", so the chosen output format is ignored; a name with a
                // further dot in that text would yield only the part before it.
                拓展名 = 搜索模式.Split('.')[1];
            }
            else
            {
                // String.Replace swaps every occurrence of the extension text, not only the final
                // one, e.g. "a.jpg.jpg" with suffix "(1500)" and format "jpg" becomes
                // "a(1500).jpg(1500).jpg".
                缩略图路径 = 原图路径.Replace(new FileInfo(原图路径).Extension, 后缀.Text.Trim() + "." + 拓展名);
            }

            // A non-numeric scale throws a FormatException here, before any file is written for
            // this image.
            缩放倍数 = Convert.ToDouble(比例.Text.Trim());
            if (缩小.Checked)
            {
                // Shrinking uses the reciprocal, e.g. 2 becomes 0.5; a value of 0 yields infinity
                // rather than an exception.
                缩放倍数 = 1d / 缩放倍数;
            }

            // Pixel mode also passes 长度 and 宽度 (1500 by default); both are parsed per file in the
            // same way as the scale.
            if (!是否按像素压缩.Checked)
            {
                图像.图像缩容(原图路径, 缩略图路径, 缩放倍数, 拓展名);
            }
            else
            {
                图像.图像缩容(原图路径, 缩略图路径, 缩放倍数, Convert.ToInt32(长度.Text.Trim()), Convert.ToInt32(宽度.Text.Trim()), 拓展名);
            }

            return 缩略图路径;
        }
        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <returns></returns>
        private string 得到文件夹下缩略图路径串()
        {
            // Sets the prompt on the folder control before its chosen path is read.
            torvazaFW.必要说明 = "请选择原图所在的文件夹";
            bool 是目录树 = 是否目录树.Checked;
            string 文件夹路径 = torvazaFW.文件夹路径;
            文件夹路径 = TorvazaDirectoryFile.验证路径是否合法(文件夹路径);
            // An empty result from the path check ends the batch silently, though the caller still
            // shows the completion message.
            if (文件夹路径.Trim() == "")
            {
                return "";
            }

            // 是目录树 decides whether subfolders are searched with the same pattern.
            string[] 路径串集合 = TorvazaDirectoryFile.得到文件路径串集合(文件夹路径, 搜索模式, 是目录树);
            if (路径串集合.Length == 0)
            {
                MessageBox.Show(string.Format("文件夹{0}下没有{1}文件", 文件夹路径, 搜索模式));
                return "";
            }

            // Files are processed one by one with the instance fields set in button1_Click; a
            // failure on one file leaves earlier outputs in place.
            foreach (string s in 路径串集合)
            {
                生成缩略图(s);
            }

            return 文件夹路径;
        }

        private void 单张生成缩略图()
        {
            // The path comes from the text box, which QPath_Click fills or the user types into.
            string 原图路径 = 文件路径.Text.Trim();
            if (原图路径 == "")
            {
                MessageBox.Show("没有选择文件");
                return;
            }
            生成缩略图(原图路径);
        }

        /// <summary>
        /// Batch mode enables the folder control and the subfolder option, and 单张_CheckedChanged
        /// enables the file box; both handlers run when the selection switches.
        /// </summary>
        private void 批量_CheckedChanged(object sender, EventArgs e)
        {
            if (批量.Checked)
            {
                是否目录树.Enabled = true;
                torvazaFW.Enabled = true;
            }
            else
            {
                是否目录树.Enabled = false;
                torvazaFW.Enabled = false;
            }
        }

        private void QPath_Click(object sender, EventArgs e)
        {
            // An empty result still leaves the box empty, and 单张生成缩略图 checks for that again before
            // processing.
            文件路径.Text = TorvazaDirectoryFile.OpenFile();
            if (文件路径.Text.Trim() == "")
            {
                MessageBox.Show("没有选择文件");
            }
        }

        private void 单张_CheckedChanged(object sender, EventArgs e)
        {
            if (单张.Checked)
            {
                文件路径.Enabled = true;
                QPath.Enabled = true;
            }
            else
            {
                文件路径.Enabled = false;
                QPath.Enabled = false;
            }
        }

        private void frm缩略图_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The starting state matches batch mode: 批量 and 缩小 are checked, the file box and QPath are
        /// disabled, and the defaults are scale 2, source JPG, output jpg and suffix "(1500)".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.torvazaFW = new Ldyh控件();
            this.button1 = new System.Windows.Forms.Button();
            this.比例 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.原扩展名 = new System.Windows.Forms.ComboBox();
            this.批量 = new System.Windows.Forms.RadioButton();
            this.单张 = new System.Windows.Forms.RadioButton();
            this.是否目录树 = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.宽度 = new System.Windows.Forms.TextBox();
            this.长度 = new System.Windows.Forms.TextBox();
            this.ExtendName = new System.Windows.Forms.ComboBox();
            this.QPath = new System.Windows.Forms.Button();
            this.后缀 = new System.Windows.Forms.TextBox();
            this.是否覆盖原图 = new System.Windows.Forms.CheckBox();
            this.文件路径 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.是否按像素压缩 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.缩小 = new System.Windows.Forms.RadioButton();
            this.放大 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(352, 189);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 24);
            this.button1.TabIndex = 1;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // 比例
            // 
            this.比例.Location = new System.Drawing.Point(86, 36);
            this.比例.Name = "比例";
            this.比例.Size = new System.Drawing.Size(32, 21);
            this.比例.TabIndex = 2;
            this.比例.Text = "2";
            this.比例.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "原图格式:";
            // 
            // 原扩展名
            // 
            this.原扩展名.FormattingEnabled = true;
            this.原扩展名.Items.AddRange(new object[] {
            "bmp",
            "emf",
            "exif",
            "gif",
            "icon",
            "jpeg",
            "jpg",
            "memorybmp",
            "png",
            "tiff",
            "wmf",
            "JPG",
            "PNG"});
            this.原扩展名.Location = new System.Drawing.Point(84, 12);
            this.原扩展名.Name = "原扩展名";
            this.原扩展名.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.原扩展名.Size = new System.Drawing.Size(67, 20);
            this.原扩展名.TabIndex = 5;
            this.原扩展名.Text = "JPG";
            this.toolTip1.SetToolTip(this.原扩展名, "图片格式");
            // 
            // 批量
            // 
            this.批量.AutoSize = true;
            this.批量.Checked = true;
            this.批量.Location = new System.Drawing.Point(12, 55);
            this.批量.Name = "批量";
            this.批量.Size = new System.Drawing.Size(71, 16);
            this.批量.TabIndex = 0;
            this.批量.TabStop = true;
            this.批量.Text = "批量处理";
            this.批量.UseVisualStyleBackColor = true;
            this.批量.CheckedChanged += new System.EventHandler(this.批量_CheckedChanged);
            // 
            // 单张
            // 
            this.单张.AutoSize = true;
            this.单张.Location = new System.Drawing.Point(12, 119);
            this.单张.Name = "单张";
            this.单张.Size = new System.Drawing.Size(95, 16);
            this.单张.TabIndex = 7;
            this.单张.Text = "单张图片处理";
            this.单张.UseVisualStyleBackColor = true;
            this.单张.CheckedChanged += new System.EventHandler(this.单张_CheckedChanged);
            // 
            // 是否目录树
            // 
            this.是否目录树.AutoSize = true;
            this.是否目录树.Location = new System.Drawing.Point(109, 55);
            this.是否目录树.Name = "是否目录树";
            this.是否目录树.Size = new System.Drawing.Size(108, 16);
            this.是否目录树.TabIndex = 8;
            this.是否目录树.Text = "包含子文件夹";
            this.toolTip1.SetToolTip(this.是否目录树, "同时处理子文件夹中的图片");
            this.是否目录树.UseVisualStyleBackColor = true;
            // 
            // 宽度
            // 
            this.宽度.Location = new System.Drawing.Point(76, 51);
            this.宽度.Name = "宽度";
            this.宽度.Size = new System.Drawing.Size(48, 21);
            this.宽度.TabIndex = 14;
            this.宽度.Text = "1500";
            this.宽度.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.宽度, "像素");
            // 
            // 长度
            // 
            this.长度.Location = new System.Drawing.Point(76, 20);
            this.长度.Name = "长度";
            this.长度.Size = new System.Drawing.Size(48, 21);
            this.长度.TabIndex = 12;
            this.长度.Text = "1500";
            this.长度.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.长度, "像素");
            // 
            // ExtendName
            // 
            this.ExtendName.FormattingEnabled = true;
            this.ExtendName.Items.AddRange(new object[] {
            "bmp",
            "emf",
            "exif",
            "gif",
            "icon",
            "jpeg",
            "jpg",
            "memorybmp",
            "png",
            "tiff",
            "wmf"});
            this.ExtendName.Location = new System.Drawing.Point(260, 11);
            this.ExtendName.Name = "ExtendName";
            this.ExtendName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ExtendName.Size = new System.Drawing.Size(66, 20);
            this.ExtendName.TabIndex = 18;
            this.ExtendName.Text = "jpg";
            this.toolTip1.SetToolTip(this.ExtendName, "图片格式");
            // 
            // QPath
            // 
            this.QPath.Enabled = false;
            this.QPath.FlatAppearance.BorderSize = 0;
            this.QPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.QPath.Location = new System.Drawing.Point(427, 141);
            this.QPath.Name = "QPath";
            this.QPath.Size = new System.Drawing.Size(45, 21);
            this.QPath.TabIndex = 10;
            this.QPath.Text = "浏览";
            this.toolTip1.SetToolTip(this.QPath, "选择图片文件");
            this.QPath.UseVisualStyleBackColor = true;
            this.QPath.Click += new System.EventHandler(this.QPath_Click);
            // 
            // 后缀
            // 
            this.后缀.Location = new System.Drawing.Point(569, 92);
            this.后缀.Name = "后缀";
            this.后缀.Size = new System.Drawing.Size(48, 21);
            this.后缀.TabIndex = 20;
            this.后缀.Text = "(1500)";
            this.后缀.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.后缀, "加在缩略图文件名后的文字");
            // 
            // 是否覆盖原图
            // 
            this.是否覆盖原图.AutoSize = true;
            this.是否覆盖原图.Location = new System.Drawing.Point(508, 240);
            this.是否覆盖原图.Name = "是否覆盖原图";
            this.是否覆盖原图.Size = new System.Drawing.Size(144, 16);
            this.是否覆盖原图.TabIndex = 19;
            this.是否覆盖原图.Text = "缩略图替换原图";
            this.toolTip1.SetToolTip(this.是否覆盖原图, "原图改名保留,缩略图使用原图的文件名");
            this.是否覆盖原图.UseVisualStyleBackColor = true;
            // 
            // 文件路径
            // 
            this.文件路径.Enabled = false;
            this.文件路径.Location = new System.Drawing.Point(12, 141);
            this.文件路径.Name = "文件路径";
            this.文件路径.Size = new System.Drawing.Size(409, 21);
            this.文件路径.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "宽度:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "长度:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.宽度);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.长度);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(508, 313);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(167, 90);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            // 
            // 是否按像素压缩
            // 
            this.是否按像素压缩.AutoSize = true;
            this.是否按像素压缩.Location = new System.Drawing.Point(511, 299);
            this.是否按像素压缩.Name = "是否按像素压缩";
            this.是否按像素压缩.Size = new System.Drawing.Size(96, 16);
            this.是否按像素压缩.TabIndex = 16;
            this.是否按像素压缩.Text = "按像素压缩";
            this.是否按像素压缩.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(171, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "缩略图格式:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(531, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "缩略图名后缀:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.缩小);
            this.groupBox2.Controls.Add(this.放大);
            this.groupBox2.Controls.Add(this.比例);
            this.groupBox2.Location = new System.Drawing.Point(33, 214);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(162, 70);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "缩放比例";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(124, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "倍";
            // 
            // 缩小
            // 
            this.缩小.AutoSize = true;
            this.缩小.Checked = true;
            this.缩小.Location = new System.Drawing.Point(27, 25);
            this.缩小.Name = "缩小";
            this.缩小.Size = new System.Drawing.Size(47, 16);
            this.缩小.TabIndex = 5;
            this.缩小.TabStop = true;
            this.缩小.Text = "缩小";
            this.缩小.UseVisualStyleBackColor = true;
            // 
            // 放大
            // 
            this.放大.AutoSize = true;
            this.放大.Location = new System.Drawing.Point(27, 41);
            this.放大.Name = "放大";
            this.放大.Size = new System.Drawing.Size(47, 16);
            this.放大.TabIndex = 4;
            this.放大.Text = "放大";
            this.放大.UseVisualStyleBackColor = true;
            // 
            // torvazaFW
            // 
            this.torvazaFW.Location = new System.Drawing.Point(22, 77);
            this.torvazaFW.Name = "torvazaFW";
            this.torvazaFW.Size = new System.Drawing.Size(459, 27);
            this.torvazaFW.TabIndex = 23;
            // 
            // frm缩略图
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(701, 428);
            this.Controls.Add(this.torvazaFW);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.后缀);
            this.Controls.Add(this.是否覆盖原图);
            this.Controls.Add(this.ExtendName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.是否按像素压缩);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.QPath);
            this.Controls.Add(this.文件路径);
            this.Controls.Add(this.是否目录树);
            this.Controls.Add(this.单张);
            this.Controls.Add(this.批量);
            this.Controls.Add(this.原扩展名);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Name = "frm缩略图";
            this.Text = "缩略图";
            this.Load += new System.EventHandler(this.frm缩略图_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
