/*
 * Turns computed coordinate tables into output files and measures elapsed time. A DataTable
 * becomes either an HTML table, whose numeric cells are rounded by caller-supplied format strings
 * and saved beside an observation file, or CSV, Excel and Word files written through the office
 * helper classes; it can also be flattened to nested string lists. The projection zone width is
 * read from the first two digits of a coordinate. If that fails, a dialog loops until it gets a
 * valid answer. The subtraction helpers convert string or DateTime inputs and hand them to two
 * TimeSpan-based methods, one returning minutes and one returning seconds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Torvaza.TorvazaOfficeApplication;

namespace Torvaza
{
    public partial class TorvazaSys
    {
        /// <summary>
        /// DataTable格式转网页。
        /// </summary>
        /// <param name="dt">DataTable表格</param>
        /// <param name="表名">表名</param>
        /// <param name="观测值文件">观测值文件</param>
        /// <param name="距离精度">距离精度</param>
        /// <param name="角度精度">角度精度</param>
        public static void 坐标DataTable表变网页(DataTable dt, string 表名 , string 观测值文件,string 距离精度,string 角度精度)
        {
            // The page goes into the observation file's folder, not the working directory:
            // observation file C:\job\obs.txt with table name 坐标 gives C:\job\坐标.html, overwritten
            // if present.
            FileInfo fi = new FileInfo(观测值文件);
            string txt = fi.DirectoryName;
            string path2 = 表名 + ".html";
            string s = "";
            s = 坐标DataTableToHtml(dt, 表名 , 距离精度,角度精度);
            新建文本文件(txt + "\\" + path2,s, Encoding.UTF8);
        }

        /// <summary>
        /// DataTable类型数据转HTML
        /// </summary>
        /// <param name="dt">DataTable类型数据</param>
        /// <param name="表格标题">表格标题</param>
        /// <param name="距离精度">距离精度</param>
        /// <param name="角度精度">角度精度</param>
        /// <returns></returns>
        public static string 坐标DataTableToHtml(DataTable dt,string 表格标题, string 距离精度, string 角度精度)
        {
            string 半成品=string.Empty;
            半成品 = 半成品 + 表格标题;
            // Builds a head holding the title, then a bordered, centered table: one header row of
            // column names in centered cells, then one row per DataRow with right-aligned cells.
            StringBuilder 坐标表格 = new StringBuilder();
            string 标题结束符 = "</title></head>";
            string 表格开始符 = "<table border=1  align =center>" + "<tr>";
            string 指补数据间隔符 = "<td align=center>";
            string 指补数据间隔符2 = "<td align=right>";
            坐标表格.Append("");
            坐标表格.Append("");
            坐标表格.Append("");
            坐标表格.Append("<head><title>");
            坐标表格.Append("" + 半成品 + "");
            坐标表格.Append(标题结束符);
            坐标表格.Append(表格开始符);
            foreach (DataColumn dc in dt.Columns)
            {
                坐标表格.Append(指补数据间隔符);
                坐标表格.Append(dc.ColumnName);
                坐标表格.Append("</td>");
            }
            坐标表格.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                坐标表格.Append("<tr>");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string 列名 = dt.Columns[j].ColumnName;
                    坐标表格.Append(指补数据间隔符2);
                    // Information.IsNumeric decides the formatting: non-numeric cells such as
                    // point names go through ToString unchanged, while numeric ones, including
                    // numeric strings like "12.5", are converted to double.
                    bool 数据类型合格 = Information.IsNumeric(dt.Rows[i][j]);
                    if (!数据类型合格)
                    {
                        坐标表格.Append(dt.Rows[i][j].ToString());
                    }
                    else
                    {
                        double s = Convert.ToDouble(dt.Rows[i][j]);
                        // A value counts as fractional only if a '.' appears in its default
                        // ToString text, so 5.0 is treated as whole and 5.25 is not.
                        bool 是整数 = !s.ToString().Contains(".");
                        if (!是整数)
                        {
                            if (列名.Contains("") || 列名.Contains(""))
                            {
                                // The format string rounds first, then trailing zeros and a bare
                                // point are trimmed: 2.0001 with "0.000" gives "2.000", then "2.",
                                // then "2".
                                坐标表格.Append(s.ToString(角度精度).TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' }));
                            }
                            else
                            {
                                // Same rounding and trimming using the distance format string:
                                // 100.5 with "0.00" gives "100.50", then "100.5".
                                坐标表格.Append(s.ToString(距离精度).TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' }));
                            }
                        }
                        else if (!(s.ToString().Trim() == "" && (列名.Contains("") || 列名.Contains("") || 列名.Contains(""))))
                        {
                            // Whole numbers such as 5 are written as-is, without any precision
                            // format.
                            坐标表格.Append(s.ToString());
                        }
                    }
                    坐标表格.Append("</td>");
                }
                坐标表格.Append("</tr>");
            }
            坐标表格.Append("");
            坐标表格.Append("");
            坐标表格.Append("");
            坐标表格.Append("");
            // The closing table tag is added after the builder's text, and the whole page is
            // returned as one string for the caller to write.
            string 成品 = 坐标表格.ToString() + "</table>";
            return 成品;
        }

        /// <summary>
        /// 手动输入投影带类型
        /// </summary>
        public static string 由客户回答投影带类型()
        {
            string 投影带类型 = default(string);
            bool 合理选择 = false;
            while (true)
            {
                // The dialog repeats until the trimmed reply is exactly "30" or "36"; any other
                // reply shows an error box and asks again, so the method only ever returns one of
                // those two strings.
                投影带类型 = Interaction.InputBox("本程序默认使用38带，也可选择30带或36带。要使用哪一个？", "提示", "30", -1, -1).Trim();
                合理选择 = 投影带类型 == "30" || 投影带类型 == "36";
                if (合理选择)
                {
                    return 投影带类型;
                }
                MessageBox.Show("您选择的投影带错误！");
            }
        }

        /// <summary>
        /// 国内自动识别投影带
        /// </summary>
        public static string 国内自动识别投影带(string y,string 是当前或目的坐标系)
        {
            string 投影带类型 = "";
            // The first two characters of y are taken as the zone number: "38456789.123" gives 38,
            // which lies in 24–45 and yields "30"; 20 yields "36"; 12 or 46 fall through to the
            // dialog. Text shorter than two characters throws ArgumentOutOfRangeException, and
            // non-digit text throws FormatException.
            string 带号文本 = y.ToString().Substring(0, 2);
            int num = Convert.ToInt32(带号文本);
            if (num >= 13 && num <= 23)
            {
                投影带类型 = "36";
            }
            else if (num >= 24 && num <= 45)
            {
                投影带类型 = "30";
            }
            else
            {
                投影带类型 = 由客户回答投影带类型();
            }
            return 投影带类型;
        }

        /// <summary>
        /// Writes dt three times under one stem. 保存文件路径 and 项目 are joined directly, so the folder
        /// must end with a separator: C:\out\ with A gives C:\out\A.CSV, C:\out\AExcel.xlsx and
        /// C:\out\A.docx.
        /// </summary>
        public static void 保存计算结果(DataTable dt, string 项目, string 保存文件路径)
        {
            // Files are written in the order CSV, Excel, Word. The catch rethrows unchanged, so a
            // failure skips the remaining files and reaches the caller with its stack trace
            // intact.
            try
            {
                TorvazaWordApp.DataTableToText(dt, 保存文件路径 + 项目 + ".CSV");
                TorvazaExcelApp excel = new TorvazaExcelApp();
                excel.DataTabletoExcelkk(dt, 保存文件路径 + 项目 + "Excel.xlsx");
                DataSet ds = new DataSet();
                // A copy is added, as dt may already belong to another DataSet.
                ds.Tables.Add(dt.Copy());
                TorvazaWordApp word = new TorvazaWordApp();
                word.DataSetToTable(ds, 保存文件路径 + 项目 + ".docx");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 将datatable类型数据转化为List<List<string>>类型数据
        /// </summary>
        /// <param name="dt"></param>
        public static List<List<string>> DataTableToLList(DataTable dt)
        {
            List<List<string>> list = new List<List<string>>();
            int clength = dt.Columns.Count;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                List<string> listrow = new List<string>();
                for (int k = 0; k < clength; k++)
                {
                    // Each cell is turned into text with ToString, so the result holds Rows.Count
                    // lists of Columns.Count strings, in table order.
                    listrow.Add(dt.Rows[i][k].ToString());
                }
                list.Add(listrow);
            }
            return list;
        }

        /// <summary>
        /// 文本文件转网页
        /// </summary>
        /// <param name="txt文本文件路径"></param>
        public static string 文本文件转网页(string txt文本文件路径)
        {
            // The source is read with the system default code page but written back as UTF-8
            // below, so the page's encoding can differ from the source file's.
            string b2 = File.ReadAllText(txt文本文件路径, Encoding.Default);
            string 网页模板 = "";
            FileInfo fi = new FileInfo(txt文本文件路径);
            // Replace strips every ".txt" in the name, not only the extension; the stripped name
            // and the file body are passed as the first and second format arguments.
            string text = fi.Name.Replace(".txt", "");
            string 最终支持下载 = string.Format(网页模板, text, b2);
            // ".html" is appended to the full path, so notes.txt becomes notes.txt.html beside it;
            // this path is returned to the caller.
            string 结果文件路径 = txt文本文件路径 + ".html";
            Torvaza.TorvazaSys.新建文本文件(结果文件路径, 最终支持下载, Encoding.UTF8);
            return 结果文件路径;
        }

        /// <summary>
        /// 新建文本文件，写入全部内容（已有则覆盖）。
        /// </summary>
        /// <param name="文件路径"></param>
        /// <param name="文本"></param>
        /// <param name="编码"></param>
        public static void 新建文本文件(string 文件路径, string 文本, Encoding 编码)
        {
            // WriteAllText creates or truncates the file; with Encoding.UTF8, which this file's
            // callers pass, a byte order mark is written first.
            File.WriteAllText(文件路径, 文本, 编码);
        }

        #region 时间差分类函数
        /// <summary>
        /// 现在时间(date)减去过去时间(str)。约等于计算处理程序的运行时间。如:double 运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);
        /// </summary>
        /// <param name="现在时间">现在时间(date)减去过去时间(str)。约等于计算处理程序的运行时间。如:double 运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);</param>
        /// <param name="过去时间">现在时间(date)减去过去时间(str)。约等于计算处理程序的运行时间。如:double 运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);</param>
        public static double 最近与过去时间差分(string 现在时间, string 过去时间)
        {
            // Both strings are parsed by Convert.ToDateTime under the current culture, and
            // unparsable text throws FormatException.
            double d = 最近与过去时间差分(Convert.ToDateTime(现在时间), Convert.ToDateTime(过去时间));
            return d;
        }

        /// <summary>
        /// 现在时间(date)减去过去时间(date)。约等于计算处理程序的运行时间。如:double 总运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);
        /// </summary>
        /// <param name="现在时间">现在时间(date)减去过去时间(date)。约等于计算处理程序的运行时间。如:double 总运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);</param>
        /// <param name="过去时间">现在时间(date)减去过去时间(date)。约等于计算处理程序的运行时间。如:double 总运行时间 = 程序开始与结束之间过去的秒数.时间差分(程序结束的时间, 程序开始的时间);</param>
        public static double 最近与过去时间差分(DateTime 现在时间, DateTime 过去时间)
        {
            TimeSpan ts = 现在时间.Subtract(过去时间);
            // TotalMinutes is returned with its fraction kept: 10:00:00 to 10:01:30 gives 1.5, and
            // a past time later than the present time gives a negative value.
            double a = ts.TotalMinutes;
            double 返回结果 = a;
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(date)减去过去时间(date)的整秒数;
        /// </summary>
        /// <param name="现在时间">date类型的现在时间</param>
        /// <param name="过去时间">date类型的过去时间</param>
        /// <returns></returns>
        public static double 最近与过去时间差秒(DateTime 现在时间, DateTime 过去时间)
        {
            TimeSpan ts = 现在时间.Subtract(过去时间);
            // TotalSeconds keeps the fractional part, so a 1500 ms gap gives 1.5; the result is
            // negative when the two times are reversed.
            double a = ts.TotalSeconds;
            double 返回结果 = a;
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(string)减去过去时间(string)的整秒数;
        /// </summary>
        /// <param name="现在时间">年/月/日 时:分:秒/点  的字符串格式现在时间</param>
        /// <param name="过去时间">年/月/日 时:分:秒/点  的字符串格式过去时间</param>
        public static double 最近与过去时间差秒(string 现在时间, string 过去时间)
        {
            // Parses both strings and defers to the DateTime overload, so every 差秒 overload shares
            // its sign and fraction behavior.
            double 返回结果 = 最近与过去时间差秒(Convert.ToDateTime(现在时间), Convert.ToDateTime(过去时间));
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(string)减去过去时间(date)的整秒数;
        /// </summary>
        /// <param name="现在时间">年/月/日 时:分:秒/点  的字符串格式现在时间</param>
        /// <param name="过去时间">date     类型的过去时间</param>
        public static double 最近与过去时间差秒(string 现在时间, DateTime 过去时间)
        {
            // Only the present time needs parsing here; the past DateTime is passed through as
            // given.
            double 返回结果 = 最近与过去时间差秒(Convert.ToDateTime(现在时间), 过去时间);
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(DateType)减去过去时间(String)的整秒数;
        /// </summary>
        /// <param name="现在时间">现在时间 date类型的现在时间</param>
        /// <param name="过去时间">过去时间 年/月/日 时:分:秒/点  的字符串格式过去时间</param>
        public static double 最近与过去时间差秒(DateTime 现在时间, string 过去时间)
        {
            // Mirror of the previous overload: the DateTime is used as given, and only the past
            // time text is parsed.
            double 返回结果 = 最近与过去时间差秒(现在时间, Convert.ToDateTime(过去时间));
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(Now)减去过去时间(DateType)的整秒数;
        /// </summary>
        /// <param name="过去时间">过去时间 date类型的过去时间</param>
        public static double 现在与过去时间差秒(DateTime 过去时间)
        {
            // DateTime.Now is local time, and DateTime subtraction ignores Kind, so a UTC past
            // time shifts the result by the local zone offset.
            DateTime 现在时间 = DateTime.Now;
            double 返回结果 = 最近与过去时间差秒(现在时间, 过去时间);
            return 返回结果;
        }

        /// <summary>
        /// 返回现在时间(Now)减去过去时间(String)的整秒数;
        /// </summary>
        /// <param name="过去时间">过去时间 年/月/日 时:分:秒/点  的字符串格式过去时间</param>
        public static double 现在与过去时间差秒(string 过去时间)
        {
            DateTime 现在时间 = DateTime.Now;
            // Same as the DateTime overload, but the past time is parsed from text first, so
            // unparsable input throws FormatException.
            double 返回结果 = 最近与过去时间差秒(现在时间, Convert.ToDateTime(过去时间));
            return 返回结果;
        }

        /// <summary>
        /// 返回客户给出时间加秒数后的时间；用于两个时间值相加
        /// </summary>
        /// <param name="时间">时间 date类型的过去时间</param>
        /// <param name="秒数">秒数 整秒的时间值，用于相加</param>
        public static DateTime 时间加秒(DateTime 时间, double 秒数)
        {
            // Negative seconds move the time backward, and a result outside DateTime's range
            // throws ArgumentOutOfRangeException.
            DateTime 加完后的总时间 = 时间.AddSeconds(秒数);
            return 加完后的总时间;
        }
        #endregion
    }
}
