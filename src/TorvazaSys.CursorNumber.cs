/*
 * Clicking the cursor-position label finds the number in txCode that the cursor sits in or right
 * after, divides it by 25.4 and writes it back in the same place, rounded to three decimals. 光标处数字
 * locates the number twice: once to read it and once in replaceCode to splice in the result. Each
 * call scans the current txCode text, so the text must not change between the two calls.
 */
using System;
using System.Text.RegularExpressions;

namespace Torvaza
{
	public partial class TorvazaSys
	{
		private void laCursorPosition_Click(object sender, EventArgs e)
		{
			int 保留小数位 = 3;
string text = 从光标处提取数字(txCode.Text, laCursorPosition.Text);
if (string.IsNullOrEmpty(text) || !double.TryParse(text, out double d))
{
    显示状态消息("没能找到数字或数字格式不对.");
}
else
{
    // Divides by 25.4, the millimetres-per-inch factor, so 50.8 becomes 2.000.
    d = Math.Round(d / 25.4, 保留小数位);
    string temp = Regex.Replace(laCursorPosition.Text, @"\(.*?\)", x =>
    {
        double valueInInches = double.Parse(x.Value.Trim('(', ')'));
        return valueInInches.ToString("F" + 保留小数位.ToString().Trim());
    });
    replaceCode(d.ToString("F" + 保留小数位.ToString().Trim()), temp);
}

		}

		/// <summary>
		/// 代码文本框。
		/// </summary>
		private System.Windows.Forms.TextBox txCode = new System.Windows.Forms.TextBox();
		/// <summary>
		/// 光标位置标签：其中第一个整数为光标在代码中的位置。
		/// </summary>
		private System.Windows.Forms.Label laCursorPosition = new System.Windows.Forms.Label();

		/// <summary>
		/// 光标位置处的数字（所在位置落在其中或紧邻其后），没有时为null。
		/// </summary>
		private static Match 光标处数字(string 代码, string 光标位置)
		{
			// The label must hold a digit run, and its first one is taken as the cursor offset.
			int 位置 = int.Parse(Regex.Match(光标位置, @"\d+").Value);
			foreach (Match 数字 in Regex.Matches(代码, @"-?\d+(\.\d+)?"))
			{
				// Both ends are inclusive, so a cursor right after the last digit still counts.
				// The first match in text order wins: for "10-5" with cursor 2, "10" (index 0,
				// length 2) is returned before "-5".
				if (数字.Index <= 位置 && 位置 <= 数字.Index + 数字.Length) return 数字;
			}
			return null;
		}

		/// <summary>
		/// 从光标处提取数字，没有时为空串。
		/// </summary>
		private string 从光标处提取数字(string 代码, string 光标位置)
		{
			Match 数字 = 光标处数字(代码, 光标位置);
			return 数字 == null ? "" : 数字.Value;
		}

		/// <summary>
		/// 用新串替换代码中光标处的数字。
		/// </summary>
		private void replaceCode(string 新串, string 光标位置)
		{
			Match 数字 = 光标处数字(txCode.Text, 光标位置);
			txCode.Text = txCode.Text.Remove(数字.Index, 数字.Length).Insert(数字.Index, 新串);
		}

		/// <summary>
		/// 显示状态消息。
		/// </summary>
		private void 显示状态消息(string 消息内容)
		{
			System.Windows.Forms.MessageBox.Show(消息内容);
		}
	}
}
