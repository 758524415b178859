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
    AA_StatusMsg消息内容("没能找到数字或数字格式不对.");
}
else
{
    d = Math.Round(d / 25.4, 保留小数位);
    string temp = Regex.Replace(laCursorPosition.Text, @"\(.*?\)", x =>
    {
        double valueInInches = double.Parse(x.Value);
        return valueInInches.ToString("F" + 保留小数位.ToString().Trim());
    });
    replaceCode(d.ToString("F" + 保留小数位.ToString().Trim()), temp);
}

		}
	}
}
