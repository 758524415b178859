/*
 * Static helpers that turn 2-D arrays into DataTables, collapse separator-delimited text to single
 * spaces, list, kill and start processes, and build date-time strings. The array converters size
 * tables from GetUpperBound of each dimension. The separator overloads all end in the string[]
 * separator version, which rewrites the array in place; the single-string overloads wrap the text
 * in a one-element array and read element 0 back. Both process listers delete the target file,
 * write the text to it and also return it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
namespace Torvaza
{
    public partial class TorvazaSys
   {
        /// <summary>
        /// Order comes from OrderBy's default string comparer, so {"b","a","b"} becomes {"a","b"}.
        /// </summary>
        public static string[] 字符串数组去冗余并排序(string[] strs)
         {
            // Duplicates are removed and the rest sorted.
            HashSet<string> tmpSet = new HashSet<string>();
            foreach (string v in strs)
                tmpSet.Add(v);
            string[] returnRes = tmpSet.OrderBy(v => v).ToArray();
            return returnRes;
         }
        /// <summary>
        /// Columns come from the second dimension and data rows from the first minus the header
        /// row, so a 3x2 array gives 2 columns and 2 rows; a repeated header name makes Columns.Add
        /// throw.
        /// </summary>
        public static DataTable 数组到表(string[,] 数组)
        {//第0行为列名，其余行为数据
            DataTable dt = new DataTable();
            DataRow dr;
            for (int i = 0; i < 数组.GetUpperBound(1) + 1; i++)
            {
                dt.Columns.Add(数组[0, i]);
            }
            for (int i = 1; i < 数组.GetUpperBound(0) + 1; i++)
            {
                dr = dt.NewRow();
                for (int j = 0; j < 数组.GetUpperBound(1) + 1; j++)
                {
                    dr[j] = 数组[i, j];
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Column 0 holds the 1-based row number, so array column j lands in table column j+1; a
        /// 2x3 array gives 4 columns. Math.Round uses its default to-even midpoint rule, and the
        /// untyped columns hold the values as strings.
        /// </summary>
        public static DataTable 数组到表带行号(double[,] 数组, int 小数位)
        {//仅处理2维矩阵；第0列为行号（从1开始），其余列为有效列。
            DataTable dt = new DataTable();
            DataRow dr;
            dt.Columns.Add("行号");
            for (int i = 0; i < 数组.GetUpperBound(1) + 1; i++)
            {
                dt.Columns.Add((i + 1).ToString());
            }
            for (int i = 0; i < 数组.GetUpperBound(0) + 1; i++)
            {
                dr = dt.NewRow();
                dr["行号"] = (i + 1).ToString();//行号
                for (int j = 0; j < 数组.GetUpperBound(1) + 1; j++)
                {
                    dr[j + 1] = Math.Round(数组[i, j], 小数位);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Columns are named "0" to "n-1" and every array row is data, with no header row.
        /// </summary>
        public static DataTable 数组到表(double[,] 数组, int 小数位)
        {
            DataTable dt = new DataTable();
            DataRow dr;
            for (int i = 0; i < 数组.GetUpperBound(1) + 1; i++)
            {
                dt.Columns.Add(i.ToString());
            }
            for (int i = 0; i < 数组.GetUpperBound(0) + 1; i++)
            {
                dr = dt.NewRow();
                for (int j = 0; j < 数组.GetUpperBound(1) + 1; j++)
                {
                    dr[j] = Math.Round(数组[i, j], 小数位);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// The string is wrapped in a one-element array so the in-place overload can rewrite it and
        /// element 0 carries the result back.
        /// </summary>
        public static string 单空格分隔行数据(string 分隔符串, string str)
        {
            string[] readText = new string[] { str };
            单空格分隔行数据(分隔符串, readText);
            return readText[0].ToString();
        }

        /// <summary>
        /// Because the list is split on commas, a comma itself cannot be one of the separators.
        /// </summary>
        public static void 单空格分隔行数据(string 分隔符串, string[] readText)
        {//readText:数组 分隔符串:并列分隔符串
            // Splits the separator list on commas; each part is one separator.
            string[] 行类型 = 分隔符串.Split(','); //分隔函数
            单空格分隔行数据(行类型, readText);// 行类型 数组
        }

        /// <summary>
        /// With separators {",", ";"}, "a,,b;c" splits to a, b, c once empty pieces are dropped and
        /// is rejoined as "a b c".
        /// </summary>
        public static void 单空格分隔行数据(string[] 分隔符, string[] readText)
        {
            for (var i = 0; i < readText.Length; i++)
            {
                // Each run of the given separators becomes one space, in place.
                readText[i] = string.Join(" ", readText[i].Split(分隔符, StringSplitOptions.RemoveEmptyEntries));
                readText[i] = readText[i].Trim(); //去首尾空格
            }
        }
        public static string 单空格分隔行数据(string[] 分隔符串, string str)
        {
            string[] readText = new string[] { str };
            单空格分隔行数据(分隔符串, readText);
            return readText[0].ToString();
        }

        //进程相关功能：列出，启动，杀死进程
        public static string 列出所有进程名(string 进程名称路径)
        {
            string carriageRet = "\r\n";
            string returnTxt = carriageRet;
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                System.Diagnostics.Process process = processes[i];
                string v = process.ProcessName + process.Id.ToString();
                returnTxt = returnTxt + v + carriageRet;
            }
            File.Delete(进程名称路径);
            File.WriteAllText(进程名称路径, returnTxt);
            return returnTxt;
        }

        /// <summary>
        /// Id 0 is skipped; the path is that of the first module, and any exception while reading
        /// modules is swallowed so that process is listed without a path.
        /// </summary>
        public static string 列出更多所有进程名(string 进程名称路径)
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
            string returnTxt = "\r\n";
            for (int i = 0; i < processes.Length; i++)
            {
                System.Diagnostics.Process process = processes[i];
                if (process.Id != 0)
                {
                    string v = process.ProcessName + process.Id.ToString();
                    try
                    {
                        if (process.Modules != null && process.Modules.Count > 0)
                        {
                            System.Diagnostics.ProcessModule pmodule = process.Modules[0];
                            string filepath = pmodule.FileName;
                            v = v + "  " + filepath;
                        }
                    }
                    catch
                    {
                    }
                    returnTxt = returnTxt + v + "\r\n";
                }
            }
            File.Delete(进程名称路径);
            File.WriteAllText(进程名称路径, returnTxt);
            return returnTxt;
        }
        //kill所有同名exe的进程
        //进程控制
        public static void 杀有名进程(string 可执行进程名)
        {//Direct Single Process Killing
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(可执行进程名);
            for (int i = 0; i < processes.Length; i++)
            {
                processes[i].Kill();
            }
        }
        //保留一个杀掉
        public static void 全杀留一(string 可执行进程名)
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(可执行进程名);
            for (int i = 0; i < processes.Length - 1; i++)
            {
                processes[i].Kill();
            }
        }
        /// <summary>
        /// The process is started and the method returns at once without waiting for it to exit.
        /// </summary>
        public static void 运行程序(string exe)
        {
            System.Diagnostics.Process extProc;
            extProc = new System.Diagnostics.Process();
            extProc.StartInfo.FileName = exe;
            extProc.StartInfo.CreateNoWindow = true;
            extProc.Start();
        }
        /// <summary>
        /// Colons in the time are replaced by hyphens; the rest of the text follows the current
        /// culture's long date and time formats.
        /// </summary>
        public static string 日期时间串1()
        {
            string reTxt;
            reTxt = DateTime.Now.ToLongDateString() + DateTime.Now.ToLongTimeString().Replace(":", "-");
            return reTxt;
        }
        /// <summary>
        /// 年, 月, 日 and colons all become hyphens, then the last two characters of the result are
        /// cut off, whatever the culture put there.
        /// </summary>
        public static string 日期时间串()
        {
            string returnFileName;
            returnFileName = DateTime.Now.ToLongDateString() + DateTime.Now.ToLongTimeString();
            returnFileName = returnFileName.Replace("年", "-").Replace("月", "-").Replace("日", "-").Replace(":", "-");
            returnFileName = returnFileName.Substring(0, returnFileName.Length - 2);
            return returnFileName;
        }
    }
}
