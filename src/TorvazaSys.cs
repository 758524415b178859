/*
 * Static helpers for lookups against a SQL Server database, picking this machine's IPv4 address,
 * appending log lines, splitting file paths, and normalizing surveying coordinate text typed into
 * a TextBox. The database helpers build SQL text and a connection string from the shared 统一约定
 * setting with only the catalog replaced, so 统一约定 must be set before any query runs. The static
 * flag 是网络 turns off the IP lookup and the plain log writer. The coordinate helpers work on a list
 * of string arrays, one array per line, measure the longest integer part in one column, ask the
 * user for a zone prefix, pad the values with zeros, prepend the prefix, and write the rows back
 * to the TextBox as comma-joined lines.
 */
using Torvaza.TorvazaSurveyingAndMaping;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace Torvaza
{
    /// <summary>
    /// 最大的操作系统平台类。将一些零散的独立的不能归属的方法都集中于此。
    /// </summary>
    public partial class TorvazaSys
    {
        /// <summary>
        /// 是否是局域网模式。
        /// </summary>
        public static bool 是网络;
        /// <summary>
        /// 常用的分隔符的存放。
        /// </summary>
        public static string[] 分隔符 = new string[] { ",", " ", "\t", "，" };
        /// <summary>
        /// 系统用的通用计算。
        /// </summary>
        public static SimpleSurveyCompute sc = new SimpleSurveyCompute();
        public static string 现在时间串;
        public static string 当前时间串;
        /// <summary>
        /// Both log writers use this as the log file name; while it is null the name is just ".log"
        /// or "系统.log".
        /// </summary>
        public static string 当前日期时间串;
        /// <summary>
        /// 用来设置或得到默认控制链接字符串的全局变量。
        /// </summary>
        public static string 统一约定;

        /// <summary>
        /// 将一维字符串数组转为一维双精度数组
        /// </summary>
        /// <param name="数组"></param>
        /// <returns></returns>
        public static double[] 一维字符串数组转双精度数组(string[] 数组)
        {
            return 数组.Select(sx => Convert.ToDouble(sx)).ToArray();
        }
        /// <summary>
        /// 条件为空或查不到时，返回空字符串。
        /// </summary>

        public static string 通用查询(string 数据库名, string 表名, string 条件字段, string 所求字段)
        {
            string 链接 = GetConnectDatabaseString(数据库名);
            TorvazaADODBApplication 行 = new TorvazaADODBApplication();
            string SQLQurey字符串 = "";
            string 结果;
            DataTable dt;
            // A null or empty condition returns "" without opening a connection.
            if (条件字段 == null || 条件字段 == "")
            {
                结果 = "";
            }
            else
            {
                SQLQurey字符串 += "select * from " + 表名 + " ";
                // The row matches when the named column's value occurs within the condition text. Only
                // single quotes in the condition are doubled. The table name is inserted as it is.
                SQLQurey字符串 +=" where instr('" + 条件字段.Replace("'", "''") + "'," + 所求字段 + ")" + ">0";
                dt = 行.GetDataTable(SQLQurey字符串, 链接);
                // With no matching row the result is ""; otherwise it is the first row's value in
                // 所求字段, where DBNull also gives "". For example, with the condition "A12-3" and a
                // column value of "12", instr returns 2, so that row matches.
                if (dt.Rows.Count == 0) 结果 = "";
                else 结果 = DataTableFirstRow(dt, 所求字段).ToString();
            }
            return 结果;
        }
        /// <summary>
        /// 获取数据表，没有的话返回新的空数据表。
        /// </summary>
        /// <param name="数据库名"></param>
        /// <param name="表名"></param>
        /// <returns></returns>
        public static DataTable 通用查询(string 数据库名, string 表名)
        {
            // No filter is applied, so every row of the table is returned.
            string 链接 = GetConnectDatabaseString(数据库名);
            TorvazaADODBApplication 行 = new TorvazaADODBApplication();
            string SQLQurey字符串 = "";
            SQLQurey字符串 += "select * from " + 表名 + " ";
            DataTable dt = 行.GetDataTable(SQLQurey字符串, 链接);
            return dt;
        }

        /// <summary>
        /// 由统一约定的默认链接字符串，得到连到该数据库的链接字符串。
        /// </summary>
        /// <param name="数据库名"></param>
        /// <returns></returns>
        public static string GetConnectDatabaseString(string 数据库名)
        {
            // Only Initial Catalog changes; every other keyword in 统一约定 is kept. For example,
            // "Data Source=s;Initial Catalog=A" with 数据库名 "B" gives "Data Source=s;Initial
            // Catalog=B".
            SqlConnectionStringBuilder 链接 = new SqlConnectionStringBuilder(统一约定);
            链接.InitialCatalog = 数据库名;
            return 链接.ConnectionString;
        }

        /// <summary>
        /// 数据表首行中该列的值。
        /// </summary>
        public static object DataTableFirstRow(DataTable dt, string 列名)
        {
            // An empty table throws IndexOutOfRangeException and an unknown column throws
            // ArgumentException, so callers check the row count first, as 通用查询 does.
            return dt.Rows[0][列名];
        }

        /// <summary>
        /// 只能用于外网连接获得唯一值（只针对多个有出入的外网连接情况），内网连接时获得 固定的 单个IP。
        /// 内网时内域名/外域名 = 本机名。
        /// </summary>
        /// <returns></returns>
        public static string 得到唯一IP()
        {
            // In network mode no adapters are enumerated and the result is "".
            if (TorvazaSys.是网络)
            {
                return "";
            }
            List<string> list1 = NetworkInterface.GetAllNetworkInterfaces().
            SelectMany(ni => ni.GetIPProperties().UnicastAddresses)
                .Where(ua => ua.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).
                Select(sx => sx.Address.ToString()).ToList();
            IOrderedEnumerable<IGrouping<string, string>> a;
            string 唯一IP;
            list1 = list1.Where(sx => !string.IsNullOrEmpty(sx)).ToList();
            var group = list1.GroupBy(sx => sx).ToList();
            a = group.OrderByDescending(sx => sx.Count());
            // With no IPv4 address found the result is "".
            if (a.Count() == 0)
            {
                return "";
            }
            唯一IP = a.First().Key;
            return 唯一IP;
        }

        /// <summary>
        /// Appends the message as one line to a log file in the current working directory, because
        /// the path prefix is empty; it does nothing in network mode.
        /// </summary>
        public static void 写日志文件(string 消息)
        {
            if (TorvazaSys.是网络) {
                return ;
            }
            string 路径名="";
            
            string 文件名;
            文件名 = 路径名 + 当前日期时间串 + ".log";
            // AppendAllText creates the file if it does not exist, and it throws if 当前日期时间串 holds
            // characters that are not allowed in file names.
            File.AppendAllText(文件名, 消息 + "\r\n");
        }

        /// <summary>
        /// Unlike 写日志文件, this also writes in network mode, and each line starts with 得到唯一IP(),
        /// which is "" in that mode.
        /// </summary>
        public static void 写系统日志文件(string 消息)
        {
            string 路径名="";
            string 文件名;
            文件名 = 路径名 + 当前日期时间串 + "系统" + ".log";
            File.AppendAllText(文件名, TorvazaSys.得到唯一IP() + 消息 + "\r\n");
        }

        /// <summary>
        /// 取得文件名
        /// </summary>
        /// <param name="全路径"></param>
        /// <returns></returns>
        public static string 取得文件名(string 全路径)
        {
            // FileInfo only parses the path and needs no existing file; "C:\a\b.txt" gives
            // "b.txt", and an empty path throws ArgumentException.
            FileInfo 文件 = new FileInfo(全路径);
            string 名称 = 文件.Name;
            return 名称;
        }

        /// <summary>
        /// 取得文件路径
        /// </summary>
        /// <param name="全路径"></param>
        /// <returns></returns>
        public static string 取得文件路径(string 全路径)
        {
            FileInfo 文件 = new FileInfo(全路径);
            // "C:\a\b.txt" gives "C:\a"; a root path gives null.
            string 路径 = 文件.DirectoryName;
            return 路径;
        }

        /// <summary>
        /// 取得文件扩展名
        /// </summary>
        /// <param name="全路径"></param>
        /// <returns></returns>
        public static string 取得文件扩展名(string 全路径)
        {
            FileInfo 文件 = new FileInfo(全路径);
            // "C:\a\b.txt" gives ".txt" with its dot, and a name without an extension gives "".
            string 扩展名 = 文件.Extension;
            return 扩展名;
        }

        /// <summary>
        /// 设计一个保险的BL坐标判断。
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool 是否BL坐标(double d){
            // The only test is d < 360, so 114.5 and negative values count as BL, while 3500000
            // does not.
            bool 第一次= d < 360;
            bool 返回结果;
            if (!第一次) 
                返回结果 = false;
            else
                返回结果 = true;
            return 返回结果;
        }
        /// <summary>
        /// 考察原坐标中横坐标和纵坐标的整数位数。
        /// </summary>
        /// <param name="text原坐标"></param>
        public static void 文本框中坐标整数位数检查与添加(TextBox text原坐标)
        {
            // Column 2 (横坐标, target 8 digits) is handled before column 1 (纵坐标, target 7 digits);
            // both change the same row arrays in place before the TextBox is rewritten.
            List<string[]> 原坐标行集;
            原坐标行集 = TextBoxToList1(text原坐标);
            考察横坐标的整数位数(原坐标行集, 2);//给横坐标列添加值
            考察纵坐标的整数位数(原坐标行集, 1);
            重新显示添加前缀后的坐标(text原坐标, 原坐标行集);
        }

        /// <summary>
        /// 重新显示添加前缀后的坐标
        /// </summary>
        /// <param name="text原坐标"></param>
        /// <param name="原坐标行集"></param>
        public static void 重新显示添加前缀后的坐标(TextBox text原坐标, List<string[]> 原坐标行集)
        {
            List<string> list = new List<string>();
            string res = "";
            foreach (string[] temp in 原坐标行集)
            {
                res = "";

                for (int i_temp = 0; i_temp < temp.Length; i_temp++)
                {
                    
                    // Every field is followed by a comma, so the fields "a","b" become the line
                    // "a,b,".
                    res = res + temp[i_temp] + ",";
                }

                list.Add(res);
            }
            text原坐标.Text = string.Join("\r\n", list.ToArray());
        }

        /// <summary>
        /// 考察原坐标中横坐标的整数位数。
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <param name="NxorEy"></param>
        public static void 考察横坐标的整数位数(List<string[]> 原坐标行集, int NxorEy)
        {
            frm数据输入 InputForm = new frm数据输入();
            // When the longest integer part already has 8 digits, no dialog is shown and the rows
            // stay as they are.
            int 最大Nx整数位数 = 整数位数最大值(原坐标行集, NxorEy);
            if (最大Nx整数位数 != 8)
            {
                // For example, a maximum of 6 digits asks for a 2-character prefix.
                InputForm.说明 = "横坐标情况为" + 最大Nx整数位数 + "位整数，需要添加" +
                (8 - 最大Nx整数位数) + "个0凑为8位。";
                InputForm.标题 = "横坐標（北距Nx）为整数";
                InputForm.输入提示 = "横坐标需看的内容，请输入{0}个一致的简带号的前缀【如：（如：98，1，3，76）】";
                InputForm.输入提示 = string.Format(InputForm.输入提示, 8 - 最大Nx整数位数);
                InputForm.button取消.Visible = false;
                // The cancel button is hidden and the dialog reopens until the input is non-blank,
                // so the user cannot skip this step.
                do
                {
                    InputForm.ShowDialog();
                }
                while (InputForm.数据.Trim() == "");
                string 带号 = InputForm.数据;
                // Shorter values are zero-padded up to the measured maximum, not up to 8; the
                // length of the entered prefix is not checked against 8 minus the maximum.
                添加Nx或Ey前缀(原坐标行集, 最大Nx整数位数, 带号, NxorEy);
            }
        }
        /// <summary>
        /// 考察原坐标中纵坐标的整数位数。
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <param name="NxorEy"></param>
        public static void 考察纵坐标的整数位数(List<string[]> 原坐标行集, int NxorEy)
        {

            frm数据输入 InputForm = new frm数据输入();
            int 最大Ey整数位数 = 整数位数最大值(原坐标行集, NxorEy);
            // The dialog is shown only once, and blank input leaves column 1 unchanged.
            if (最大Ey整数位数 != 7)
            {
                InputForm.说明 = "纵坐标需看的内容，请确保【6位和7位两种情况谁少的情况系统自动在前面添一个0】";
                InputForm.标题 = "纵坐標（西距Ec）";
                InputForm.输入提示 = "请输入纵坐标要统一添加的前缀字符串";
                InputForm.ShowDialog();
                if (InputForm.数据.Trim() != "")
                {
                    string 带号 = InputForm.数据;
                    添加Nx或Ey前缀(原坐标行集, 最大Ey整数位数, 带号, NxorEy);
                }
            }
        }
        /// <summary>
        /// 添加横坐标或纵坐标的前缀。
        /// 整数位数少的情况系统自动在前面补0
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <returns></returns>
        public static List<string[]> 添加Nx或Ey前缀(List<string[]> 原坐标行集, int 最大Nx整数位数, string 前缀整数, int NxorEy)
        {
            string 完整;
            for (int i = 0; i < 原坐标行集.Count; i += 1)
            {
                // Example: with a maximum of 6, the prefix "38" and the value "12345.67", the
                // integer part is padded to "012345", giving "38012345.67".
                完整 = 原坐标行集[i][NxorEy];
                string[] 分割段 = 完整.Split('.');
                string 整数部分 = 分割段[0].Trim();
                // This is never negative when the maximum comes from 整数位数最大值 on the same column
                // and rows.
                int 差几位补0 = 最大Nx整数位数 - 整数部分.Trim().Length;
                string 补0 = "";
                if (差几位补0 != 0)
                {
                    for (int j = 0; j < 差几位补0; j += 1)
                    {
                        补0 = 补0 + "0";
                    }
                    整数部分 = 补0 + 整数部分;
                }
                // A value with more than one '.' is left as it was.
                if (分割段.Length == 2)
                {
                    原坐标行集[i][NxorEy] = 前缀整数 + 整数部分 + "." + 分割段[1];
                }
                else if (分割段.Length == 1)
                {
                    原坐标行集[i][NxorEy] = 前缀整数 + 整数部分;
                }
            }
            return 原坐标行集;
        }
        public static int 添加带号或整数前缀(TextBox text原坐标, List<string[]> 原坐标行集)
        {
            string 带号;
            // Only column 2 is measured. The method returns 1 when the value is already 8 digits,
            // 0 after a prefix is added, and -1 for 7 digits, more than 8 digits or an empty
            // column.
            int 最大整数位数 = 整数位数最大值(原坐标行集, 2);
            if (最大整数位数 == 8)
            {
                return 1;
            }
            else if (最大整数位数 == 6)
            {
                // With 6 digits, a two-digit zone number completes the 8 digits.
                带号 = Interaction.InputBox("请输入两位带号", "横坐標（北距Nx）为整数", "", -1, -1).Trim();
            }
            else if (最大整数位数 < 6 && 最大整数位数 > 0)
            {
                string info = "请输入{0}位的带号前缀";
                info = string.Format(info, 8 - 最大整数位数);
                // With fewer than 6 digits, the prompt asks for 8 minus the maximum digits; for
                // example, 4 digits asks for 4.
                带号 = Interaction.InputBox(info, "横坐標（北距Nx）为整数", "", -1, -1).Trim();
            }
            else
            {
                MessageBox.Show("横坐标的整数位数不正确", "纵坐標（西距Ec）");
                return -1;
            }
            // 添加带号 parses the TextBox again instead of using 原坐标行集.
            添加带号(text原坐标, 带号);
            return 0;
        }
        /// <summary>
        /// 三种情况：6位情况；7位情况（左半为带号）；8位情况；其他情况
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <returns>整数位数的最大值</returns>
        public static int 整数位数最大值(List<string[]> 原坐标行集, int NorE)
        {
            // A null or empty list gives 0.
            if (原坐标行集 == null || 原坐标行集.Count == 0)
            {
                return 0;
            }
            List<double> tem = new List<double>();
            for (int i = 0; i < 原坐标行集.Count; i += 1)
            {
                string nx = 原坐标行集[i][NorE];
                string[] t1 = nx.Split('.');
                // Counts the trimmed characters before the first '.', so "  123.4" gives 3; a
                // minus sign counts as a digit.
                int temInt = t1[0].Trim().Length;
                tem.Add(Convert.ToDouble(temInt));
            }
            double temd = tem.Max();
            int tem1 = (int)temd;
            return tem1;
        }

        /// <summary>
        /// 三种情况：6位情况；7位情况（左半为带号）；8位情况；其他情况
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <returns></returns>
        public static bool 检查横坐标带号及8位情况(List<string[]> 原坐标行集)
        {
            if (原坐标行集 == null || 原坐标行集.Count == 0)
            {
                return false;
            }
            // The first row's column 2 sets the reference zone, and column 0 identifies the point
            // in the messages.
            string nx = 原坐标行集[0][2];
            string eyhao;
            eyhao = 原坐标行集[0][0];
            string[] t1 = nx.Split('.');
            string t11 = t1[0];
            // Here the length is measured without trimming.
            if (t11.Length != 8)
            {
                MessageBox.Show(nx + "的横坐标是否为8位整数，请查阅" + eyhao, "提示");
                return false;
            }
            //带号
            string 带号 = nx.Substring(0, 2).Trim();
            for (int i = 0; i < 原坐标行集.Count; i += 1)
            {
                nx = 原坐标行集[i][2];
                eyhao = 原坐标行集[i][0];
                string[] t = nx.Split('.');
                string t2 = t[0];
                // Every row needs an 8-digit integer part and the same two leading characters; the
                // first row that fails shows a message and ends the check with false.
                if (t2.Length != 8 || nx.Substring(0, 2).Trim() != 带号)
                {
                    MessageBox.Show(nx + "的横坐标为8位整数或带号统一，请查阅" + eyhao, "提示");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 三种情况：6位情况；7位情况（左半为带号）；8位情况；其他情况
        /// </summary>
        /// <param name="text原坐标"></param>
        /// <param name="带号"></param>
        public static void 添加带号(TextBox text原坐标, string 带号)
        {
            List<string[]> 原坐标行集;
            List<string> 加入了带号后的坐标;
            原坐标行集 = TextBoxToList1(text原坐标);
            加入了带号后的坐标 = 添加带号(原坐标行集, 带号);
            // A null result means some row was rejected, and the TextBox keeps its old text.
            if (加入了带号后的坐标 != null)
            {
                text原坐标.Text = string.Join("\r\n", 加入了带号后的坐标.ToArray());
            }
        }

        /// <summary>
        /// 三种情况：6位情况；7位情况（左半为带号）；8位情况；其他情况
        /// </summary>
        /// <param name="原坐标行集"></param>
        /// <param name="带号"></param>
        /// <returns></returns>
        public static List<string> 添加带号(List<string[]> 原坐标行集, string 带号)
        {
            string nx;
            string eyhao;
            for (int i = 0; i < 原坐标行集.Count; i += 1)
            {
                nx = 原坐标行集[i][2];
                eyhao = 原坐标行集[i][0];
                string[] t1 = nx.Split('.');
                string t11 = t1[0].Trim();
                // Values whose integer part already has 8 digits are kept as they are.
                if (t11.Length == 8)
                {
                }
                else if (t11.Length == 7 || t11.Length > 8)
                {
                    MessageBox.Show(nx + "的横坐标是否为8位整数，请查阅" + eyhao, "提示");
                    return null;
                }
                else
                {
                    // The zero count is 8 minus the length of the integer part plus the zone. For
                    // example, "12345" with "38" needs one zero and gives "38012345", while
                    // "123456.7" with "38" needs none. If the zone is longer, the count is
                    // negative and nothing is padded.
                    int i_t = 8 - (t11 + 带号).Trim().Length;
                    string 补0 = "";
                    if (i_t != 0)
                    {
                        for (int j = 0; j < i_t; j += 1)
                        {
                            补0 = 补0 + "0";
                        }
                        t11 = 补0 + t11;
                    }
                    if (t1.Length == 2)
                    {
                        原坐标行集[i][2] = 带号 + t11 + "." + t1[1];
                        continue;
                    }
                    else if (t1.Length == 1)
                    {
                        原坐标行集[i][2] = 带号 + t11;
                        continue;
                    }
                    else
                    {
                        // More than one '.' in a value aborts the operation with null.
                        MessageBox.Show(nx + "横坐标的小数点数目，请检查" + eyhao, "提示");
                        return null;
                    }
                }
            }
            // The rows are rebuilt in the same format as 重新显示添加前缀后的坐标, with a trailing comma after
            // every field.
            List<string> 加入了带号后的坐标 = new List<string>();
            string temp1 = "";
            foreach (string[] temps in 原坐标行集)
            {
                temp1 = "";
                for (int i = 0; i < temps.Length; i++)
                {
                    temp1 = temp1 + temps[i] + ",";
                }
                加入了带号后的坐标.Add(temp1);

            }
            return 加入了带号后的坐标;
        }
    }
}
