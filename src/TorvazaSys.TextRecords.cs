/*
 * Text-record helpers: they pull e-mail addresses out of a file, report repeated list items, cut
 * or pad decimal digits, and clean line arrays. 得到无重复记录的字符串数组 reads a file's lines and then passes
 * them to 去空行去重复记录. 字段数 and 是否空文件 check coordinate data files before use. 依序坐标 flattens 3D points
 * into one array of numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace Torvaza
{
    public partial class TorvazaSys
    {
        public static void 提取文本串中的邮箱(string 保含邮箱的文件, string 邮箱文件)
        {
            string 文本串;
            string 模式匹配字符串;
            MatchCollection 邮箱匹配集合;
            List<string> 邮箱列表;

            // The whole file is scanned as one string, so an address may sit anywhere in a line.
            文本串 = File.ReadAllText(保含邮箱的文件);
            邮箱匹配集合 = null;
            邮箱列表 = new List<string>();
            模式匹配字符串 = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.(\w{2,}|com|net|cn)\b";
            邮箱匹配集合 = new Regex(模式匹配字符串).Matches(文本串);

            foreach (Match 匹配 in 邮箱匹配集合)
            {
                邮箱列表.Add(匹配.Value);
            }

            // Distinct keeps the first occurrence of each address in match order, so the output
            // follows the order in which addresses appear in the file.
            邮箱列表 = 邮箱列表.Distinct().ToList();

            foreach (string 邮箱 in 邮箱列表)
            {
                // Each address is appended with CRLF. Text already in the target file stays, so
                // running this twice writes the addresses twice.
                File.AppendAllText(邮箱文件, 邮箱 + "\r\n");
            }
        }

        /// <summary>
        /// 提取列表中重复的元素
        /// </summary>
        public static string 提取重复元素<T>(List<T> list)
        {
            string s = "";

            // 获取分组, 并得到重复元素
            var query = list.GroupBy(x => x).Where(x => x.Count() > 1);

            // Every occurrence of a repeated value is written, one group per line. Example: [a, b,
            // a] gives "a;a;\r\n", and b, seen once, is left out.
            foreach (var item in query)
            {
                foreach (var item2 in item)
                {
                    // A null element becomes an empty text, so each repeated null shows as a bare
                    // ";".
                    s += (item2 == null ? null : item2.ToString()) + ";";
                }

                s += "\r\n";
            }

            return s;
        }

        /// <summary>
        /// 得到重复元素
        /// </summary>
        public static IEnumerable<IGrouping<T, T>> 得到重复元素<T>(List<T> list)
        {
            // 获取分组, 并得到重复元素
            var query = list.GroupBy(x => x).Where(x => x.Count() > 1);

            // The query is deferred: grouping runs only when the result is enumerated, and it uses
            // the list as it is at that time.
            return query;
        }

        /// <summary>
        /// 取小数位
        /// </summary>
        public static string 取小数位(string 文本串, int 保留小数位)
        {
            string 结果;
            string 第一小数位模式匹配 = @"\.\d+";

            // The pattern matches the dot and all the digits after it, which are cut or padded.
            MatchEvaluator 匹配评估器 = delegate (Match 匹配器)
            {
                string 结果值 = 匹配器.Value;
                // Length counts the dot. With 2 places, ".14159" is cut to ".14", so "3.14159"
                // gives "3.14". With 3 places, ".5" is padded to ".500". With 0 places only "."
                // remains, giving "3.".
                if (结果值.Length > 保留小数位 + 1)
                {
                    return 结果值.Substring(0, 保留小数位 + 1);
                }
                else
                {
                    return 结果值.PadRight(保留小数位 + 1, '0');
                }
            };

            // Every dot-digit run in the text is rewritten, not only the first one. Numbers
            // without a dot are left as they are.
            结果 = Regex.Replace(文本串, 第一小数位模式匹配, 匹配评估器);
            return 结果;
        }

        public string[] 得到无重复记录的字符串数组(string 数据文件路径)
        {
            string[] 字符串数组;

            字符串数组 = 读文件全文求字符串数组(数据文件路径);
            // Blank lines are removed before duplicates are, so both steps give the same result
            // either way, but they must follow the read.
            字符串数组 = 去空行去重复记录(字符串数组);
            return 字符串数组;
        }

        /// <summary>
        /// 读文件全文，求各行的字符串数组
        /// </summary>
        /// <param name="数据文件路径"></param>
        /// <returns></returns>
        public static string[] 读文件全文求字符串数组(string 数据文件路径)
        {
            return File.ReadAllLines(数据文件路径);
        }

        /// <summary>
        /// 去空行去重复记录
        /// </summary>
        /// <param name="字符串数组"></param>
        /// <returns></returns>
        public static string[] 去空行去重复记录(string[] 字符串数组)
        {
            List<string> 列表 = 字符串数组.ToList();

            // Trim is used only for the test; kept lines stay untrimmed, so "a" and "a " count as
            // different records.
            字符串数组 = 列表.Where(s => s.Trim() != "").ToArray();
            字符串数组 = 字符串数组.Distinct().ToArray();

            return 字符串数组;
        }

        /// <summary>
        /// 删除空行
        /// </summary>
        /// <param name="字符串数组"></param>
        public static string[] 删除空行(string[] 字符串数组)
        {
            List<string> 列表 = 字符串数组.ToList();
            字符串数组 = 列表.Where(s => s.Trim() != "").ToArray();
            return 字符串数组;
        }


        /// <summary>
        /// 依序取出凡型坐标的几个分量三坐标的(x,y,z),(凡Point3D类)
        /// </summary>
        /// <param name="点集"></param>
        /// <returns></returns>
        public static double[] 依序坐标(List<Point3D> 点集)
        {
            List<double> L = new List<double>();
            int N = 点集.Count;
            L.Clear();
            // The output is x, y, z per point in list order. Two points give six values, and an
            // empty list gives an empty array.
            for (int i = 0; i < N; i++)
            {
                L.Add(点集[i].X);
                L.Add(点集[i].Y);
                L.Add(点集[i].Z);
            }

            double[] xyz = L.ToArray();
            return xyz;
        }

        /// <summary>
        /// 返回任一文本形坐标点数据文件中的字段数量
        /// </summary>
        public static int 字段数(string 坐标点数据文件)
        {
            int 行字段数;
            int 非空行数;
            StreamReader 流阅读器;
            Encoding 编码;
            string[] 数据集;
            string s;

            行字段数 = 0;

            流阅读器 = new StreamReader(坐标点数据文件);
            编码 = 流阅读器.CurrentEncoding;

            数据集 = File.ReadAllLines(坐标点数据文件, Encoding.Default);

            非空行数 = 0;
            for (int i = 0; i < 数据集.Length; i++)
            {
                s = 数据集[i];
                if (s.Trim() == "")
                {
                    continue;
                }

                非空行数++;
                // The field count is the number of pieces between the separators in 分隔符, as the
                // caller unifies them; a run of them counts once. Example: "1  2\t3" gives 3.
                行字段数 = s.Split(分隔符, StringSplitOptions.RemoveEmptyEntries).Length;

                // Only the first non-empty line decides the result. If it has three or more
                // fields, that count is returned. Otherwise the user is warned and the process
                // ends.
                if (非空行数 == 1 && 行字段数 > 2)
                {
                    return 行字段数;
                }

                MessageBox.Show("坐标点数据文件的字段数不符合要求");
                Environment.Exit(0);
            }

            return 行字段数;
        }

        /// <summary>
        /// 只是读了该文件后，看看是否是空文件
        /// </summary>
        /// <param name="数据文件路径"></param>
        /// <returns></returns>
        public static bool 是否空文件(string 数据文件路径)
        {
            string[] 数据集;
            string[] 新数据集;

            bool 文件不存在, 无数据;

            // A missing file counts as empty, the same as a file with only blank or whitespace
            // lines.
            文件不存在 = !File.Exists(数据文件路径);
            if (文件不存在)
            {
                return true;
            }

            数据集 = File.ReadAllLines(数据文件路径, Encoding.Default);
            新数据集 = 数据集.ToList().Where(s => s.Trim() != "").ToArray();

            无数据 = 新数据集.Length == 0;
            if (无数据)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
