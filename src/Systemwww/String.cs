namespace Systemwww
{
    /// <summary>
    /// 字符串辅助函数
    /// </summary>
    public static class String
    {
        /// <summary>
        /// 去掉字符串中的井号“#”
        /// </summary>
        /// <param name="s">字符串</param>
        /// <returns>去掉井号后的字符串</returns>
        public static string RemoveWellNumber(string s)
        {
            return s.Replace("#", "");
        }

        /// <summary>
        /// 字符串的字符数
        /// </summary>
        /// <param name="s">字符串</param>
        /// <returns>字符数</returns>
        public static int Len(string s)
        {
            return s.Length;
        }

        /// <summary>
        /// 字符串开头的整数（前导空白略过，无数字时为0），如"08"为8
        /// </summary>
        /// <param name="s">字符串</param>
        /// <returns>整数值</returns>
        public static int Val(string s)
        {
            string t = s.Trim();
            int i = 0;
            while (i < t.Length && (char.IsDigit(t[i]) || (i == 0 && (t[i] == '-' || t[i] == '+'))))
            {
                i++;
            }
            int value;
            return int.TryParse(t.Substring(0, i), out value) ? value : 0;
        }
    }
}
