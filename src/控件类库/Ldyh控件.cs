using System;
using System.Windows.Forms;

namespace Torvaza.控件类库
{
    /// <summary>
    /// 文件夹选择控件：文本框中输入或经“浏览”按钮选择文件夹。
    /// </summary>
    public class Ldyh控件 : UserControl
    {
        private TextBox txt文件夹;
        private Button btn浏览;
        private string _必要说明 = "";

        public Ldyh控件()
        {
            txt文件夹 = new TextBox();
            btn浏览 = new Button();
            txt文件夹.Name = "txt文件夹";
            txt文件夹.Dock = DockStyle.Fill;
            btn浏览.Name = "btn浏览";
            btn浏览.Text = "浏览";
            btn浏览.Width = 45;
            btn浏览.Dock = DockStyle.Right;
            btn浏览.Click += new EventHandler(btn浏览_Click);
            Controls.Add(txt文件夹);
            Controls.Add(btn浏览);
        }

        /// <summary>
        /// 选择文件夹时的提示。
        /// </summary>
        public string 必要说明
        {
            get { return _必要说明; }
            set { _必要说明 = value; }
        }

        /// <summary>
        /// 选定的文件夹，没有选定时为空串。
        /// </summary>
        public string 文件夹路径
        {
            get { return txt文件夹.Text.Trim(); }
        }

        private void btn浏览_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog 浏览文件夹 = new FolderBrowserDialog();
            浏览文件夹.Description = _必要说明;
            浏览文件夹.SelectedPath = 文件夹路径;
            if (浏览文件夹.ShowDialog() == DialogResult.OK)
            {
                txt文件夹.Text = 浏览文件夹.SelectedPath;
            }
        }
    }
}
