using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torvaza
{
    /// <summary>
    /// 数字小键盘：数字键、小数点、负号、退格、确定和取消。
    /// </summary>
    public class frm数字小键盘 : Form
    {
        private TextBox textBox显示 = new TextBox();

        /// <summary>
        /// 按确定时所按的数字串；取消时为空串。
        /// </summary>
        public string 数字串 { get; private set; } = "";

        public frm数字小键盘()
        {
            string[] 键 = { "7", "8", "9", "←", "4", "5", "6", "-", "1", "2", "3", ".", "0", "取消", "确定" };
            Text = "数字小键盘";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(180, 184);
            textBox显示.Name = "textBox显示";
            textBox显示.ReadOnly = true;
            textBox显示.TextAlign = HorizontalAlignment.Right;
            textBox显示.SetBounds(4, 4, 172, 23);
            Controls.Add(textBox显示);
            for (int i = 0; i < 键.Length; i++)
            {
                Button 按钮 = new Button();
                按钮.Name = "button" + 键[i];
                按钮.Text = 键[i];
                按钮.SetBounds(4 + i % 4 * 44, 36 + i / 4 * 36, 键[i] == "确定" ? 84 : 40, 32);
                按钮.Click += 按键;
                Controls.Add(按钮);
            }
        }

        private void 按键(object sender, EventArgs e)
        {
            string 键 = ((Button)sender).Text;
            string 串 = textBox显示.Text;
            if (键 == "确定")
            {
                数字串 = 串;
                DialogResult = DialogResult.OK;
            }
            else if (键 == "取消")
            {
                数字串 = "";
                DialogResult = DialogResult.Cancel;
            }
            else if (键 == "←")
            {
                if (串.Length > 0) textBox显示.Text = 串.Substring(0, 串.Length - 1);
            }
            else if (键 == "-")
            {
                // 负号键切换数前的负号。
                textBox显示.Text = 串.StartsWith("-") ? 串.Substring(1) : "-" + 串;
            }
            else
            {
                textBox显示.Text = 串 + 键;
            }
        }
    }
}
