using System.IO;

namespace Torvaza.TorvazaCommon
{
    /// <summary>
    /// 计算结果日志
    /// </summary>
    public static class LogResult
    {
        /// <summary>
        /// 在当前目录的日志文件LogResult.log末尾追加一行
        /// </summary>
        /// <param name="s">日志内容</param>
        public static void FileText(string s)
        {
            File.AppendAllText("LogResult.log", s + "\r\n");
        }
    }
}
