/*
 * Turns the text of a TextBox into arrays, one record per line with space-separated fields,
 * usually a point name followed by two or three coordinates. The main path runs TextBoxToList to
 * split the text into lines, then 串列表变一维数组列表 calls 串变一维数组 on each line, and TextBoxToList1
 * collects the resulting rows; the 列表变… methods then peel off column 0 as names and convert the
 * rest to double or string matrices. 文本框数据变为二维数组 and 文本框行变为二维数组 take a separate route that splits
 * the text directly and first rewrites 分隔符[0] as 分隔符[1]. The remaining helpers tidy a text box,
 * copy a matrix and save text through a file dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Torvaza
{
public partial class TorvazaSys
{
    /// <summary>
        /// 将textbox中以空格分开的数据变为二维数组
        /// </summary>
        /// <param name="文本框"></param>
        public static string[, ] 文本框数据变为二维数组(TextBox 文本框)
        {
            // Empty lines are kept here, so a trailing newline yields a final line with no tokens,
            // which makes the method return null below.
            string[] split1 = 文本框.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        int len = split1.Length;
            for (int index0 = 0; index0 < len; index0++)
                split1[index0] = split1[index0].Replace(分隔符[0], 分隔符[1]);
        int index1 = 0;
        string[, ] array2 = new string[len, 3];
            while (index1 < len) {
        string[] split2 = split1[index1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Any line with fewer than three fields discards the whole result; fields after the
            // third are dropped, so "A 1 2 3" keeps A, 1 and 2.
            if (split2.Length < 3) return null;
                array2[index1, 0] = split2[0];
                array2[index1, 1] = split2[1];
                array2[index1, 2] = split2[2];
                index1++;
            }return array2;
        }

        /// <summary>
        /// 双重拷贝二维数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="串二维数组"></param>
        /// <returns></returns>
        public static T[, ] 复制二维数组<T>(T[, ] 串二维数组)
        {
            // 根据GetLength方法可以快速获取数组的参数
            T[, ] 新二维数组 = new T[串二维数组.GetLength(0), 串二维数组.GetLength(1)];
        // Copies element by element; for reference types T the new array shares the same element
        // objects.
        for (int i = 0; i<串二维数组.GetLength(0); i++) {
        for (int j = 0; j<串二维数组.GetLength(1); j++)
                    新二维数组[i, j] = 串二维数组[i, j];
            }return 新二维数组;
        }

        /// <summary>
        /// 把一个二维字符串数组，通过双精度转换，变为一个双精度二维数组
        /// </summary>
        /// <param name="原坐标串"></param>
        public static Double[, ] 二维字符串数组转换为双精度数组(string[, ] 原坐标串)
        {
            Double[, ] 二维坐标系 = new Double[原坐标串.GetLength(0), 原坐标串.GetLength(1)];
    for (int i = 0; i<原坐标串.GetLength(0); i++) {
                for (int j = 0; j < 原坐标串.GetLength(1); j++) {
                    // Uses the current culture; a null cell becomes 0, and text that is not a
                    // number throws FormatException.
                    二维坐标系[i, j] = Convert.ToDouble(原坐标串[i, j]);
                }
            }
            return 二维坐标系;
        }
    /// <summary>
    /// Unlike 文本框数据变为二维数组, a line that does not split into exactly three fields leaves its row as
    /// nulls instead of failing the whole call, so the row count always equals the line count.
    /// </summary>
    private string[, ] 文本框行变为二维数组(TextBox 文本框)
    {
            string[] 行集 = 文本框.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
    int 行数 =行集.Length;
            for (int g = 0; g < 行数; g++)
            {
                行集[g] = 行集[g].Replace(分隔符[0], 分隔符[1]);
            }
    string[, ] 结果 = new string[行数, 3];
            for (int i = 0; i < 行数; i++)
            {
                string[] 分开 = 行集[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (分开.Length == 3)
                {
                    结果[i, 0] = 分开[0];
                    结果[i, 1] = 分开[1];
                    结果[i, 2] = 分开[2];
                }
            }
        return 结果;
    }

        /// <summary>
        /// Each row must have a name and at least two coordinates; rows with only x and y get a z
        /// of 0.
        /// </summary>
        public static Double[, ] TextBox坐标点转二维数组(TextBox text原坐标1, out string[] 点名)
        {
            List<string[]> 坐标行集 = TextBoxToList1(text原坐标1);
            Double[, ] 数值点坐标 = 列表变二维数组(坐标行集, out 点名);
            return 数值点坐标;
        }
        /// <summary>
        /// Returns the widest row's field count, e.g. 4 when some line reads "P1 10 20 30"; Max
        /// throws InvalidOperationException if the text box holds no lines.
        /// </summary>
        public static int TextBox坐标点处理(TextBox text坐标, out List<string[]> 坐标行集, out Double[, ] 坐标, out string[] 点名)
        {
            坐标行集 = TextBoxToList1(text坐标);
    int ret =坐标行集.Max(r => r.Length); // 最大长度
            坐标 = 列表变二维数组(坐标行集, out 点名);
    return ret;
        }
        /// <summary>
        /// Same as TextBox坐标点处理 but keeps coordinates as strings, so rows of differing width are
        /// kept rather than converted.
        /// </summary>
        public static int TextBox坐标点串处理(TextBox text坐标, out List<string[]> 坐标行集, out string[, ] 坐标, out string[] 点名)
        {
            坐标行集 = TextBoxToList1(text坐标);
    int ret =坐标行集.Max(r => r.Length); // 最大长度
            坐标 = 列表变二维串数组(坐标行集, out 点名);
    return ret;
        }
        /// <summary>
        /// Column 0 goes to 点名, columns 1 and 2 to x and y, and column 3 to z when present; a row
        /// shorter than three fields throws IndexOutOfRangeException, and anything after the fourth
        /// field is ignored.
        /// </summary>
        public static Double[, ] 列表变二维数组(List<string[]> 公共点, out string[] 点名)
        {
            List<string> 点名列表 = new List<string>();
            Double[,] 数值坐标 = new Double[公共点.Count, 3];
            for (int i = 0; i < 公共点.Count; i++)
            {
                点名列表.Add(公共点[i][0]);
                数值坐标[i, 0] = Convert.ToDouble(公共点[i][1]);
                数值坐标[i, 1] = Convert.ToDouble(公共点[i][2]);
                if (公共点[i].Length > 3)
                {
                    数值坐标[i, 2] = Convert.ToDouble(公共点[i][3]);
                }
            }
            点名 = 点名列表.ToArray();
            return 数值坐标;
        }
        /// <summary>
        /// String twin of 列表变二维数组 with names: a missing fourth field leaves z as null rather than
        /// 0.
        /// </summary>
        public static string[, ] 列表变二维串数组0(List<string[]> 公共点, out string[] 点名)
        {
            List<string> 点名列表 = new List<string>();
            string[,] 数值坐标 = new string[公共点.Count, 3];
            for (int i = 0; i < 公共点.Count; i++)
            {
                点名列表.Add(公共点[i][0]);
                数值坐标[i, 0] = 公共点[i][1];
                数值坐标[i, 1] = 公共点[i][2];
                if (公共点[i].Length > 3)
                {
                    数值坐标[i, 2] = 公共点[i][3];
                }
            }
            点名 = 点名列表.ToArray();
            return 数值坐标;
        }
        /// <summary>
        /// Width is the longest row minus its name, so rows "P1 1 2" and "P2 1 2 3" give a 2×3
        /// matrix whose first row ends in null.
        /// </summary>
        public static string[, ] 列表变二维串数组(List<string[]> 公共点, out string[] 点名)
        {
            List<string> 点名列表 = new List<string>();
            int len = 公共点.Max(r => r.Length); // 最大长度
            string[,] 数值坐标 = new string[公共点.Count, len - 1];
            for (int i = 0; i < 公共点.Count; i++)
            {
                点名列表.Add(公共点[i][0]);
                for (int j = 1; j < 公共点[i].Length; j++)
                {
                    数值坐标[i, j -1] = 公共点[i][j];
                }
            }
            点名 = 点名列表.ToArray();
            return 数值坐标;
        }
        /// <summary>
        /// 把用空格分开的坐标数组，变为一个双精度二维数组
        /// </summary>
        /// <param name="text原坐标1"></param>
        /// <returns></returns>
        public static Double[, ] 文本框变二维数组(TextBox text原坐标1)
        {
            // Goes through the overload without names, which reads a fourth field from every row,
            // so each line must hold name, x, y and z.
            List<string[]> 九零市区公共点;
    Double[,] ret;
            九零市区公共点 = TextBoxToList1(text原坐标1);
        ret = 列表变二维数组(九零市区公共点);
    return ret;
        }

        /// <summary>
        /// 把列表变为二维数组
        /// </summary>
        /// <param name="公共点"></param>
        /// <returns></returns>
        public static Double[, ] 列表变数组(List<string[]> 公共点)
        {
            // Reads z only when a row has exactly four fields; a row with five or more keeps z at
            // 0, whereas 列表变二维数组 reads any fourth field.
            Double[,] 数值坐标 = new Double[公共点.Count, 3];
            for (int i = 0; i < 公共点.Count; i++)
            {

                数值坐标[i, 0] = Convert.ToDouble(公共点[i][1]);
                数值坐标[i, 1] = Convert.ToDouble(公共点[i][2]);
                if (公共点[i].Count() == 4)
                {
                    数值坐标[i, 2] = Convert.ToDouble(公共点[i][3]);
                }

            }
            return 数值坐标;
        }
        /// <summary>
        /// 整齐化文本，消除空白的内容
        /// </summary>
        /// <param name="textBox转换参数"></param>
        public static void 整齐文本框(TextBox textBox转换参数)
        {
            // Only the empty text between consecutive CRLFs is dropped; lines holding just spaces
            // become empty after Trim and stay in the output.
            var 分开0 = new string[] { "\r\n" };
            List<string> list199;
            string str;
            list199 = textBox转换参数.Text.Split(分开0, StringSplitOptions.RemoveEmptyEntries).ToList();
    int index =0;
            while (index < list199.Count) {
        // Trim also strips leading and trailing full-width spaces, so the replacement only turns
        // those between fields into ASCII spaces for later splitting on ' '.
        list199[index] = list199[index].Trim().Replace('　', ' ');
                index++;
            }
        str = string.Join("\r\n", list199);
        textBox转换参数.Text = str;
            return;
        }
        /// <summary>
        /// 保存文件对话框
        /// </summary>
        /// <param name="默认文件名"></param>
        /// <param name="文件内容"></param>
        public static void 保存文件对话框0(string 默认文件名, string 文件内容)
        {
            // Writes only when the user confirms with OK; cancelling does nothing, and an existing
            // file at the chosen path is overwritten.
            var 保存对话框1 = new SaveFileDialog();
            保存对话框1.Filter = "Csv随机数据文件(*.csv)|*.csv|Txt文本文件|*.txt|Dat文档文件|*.dat|所有文件|*.*";
            保存对话框1.RestoreDirectory = true;
            保存对话框1.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            保存对话框1.FileName = 默认文件名;//默认地址
            string filePath;
            bool bbb = 保存对话框1.ShowDialog() == DialogResult.OK;
            if (bbb)
            {
               filePath= 保存对话框1.FileName;
                File.WriteAllText(filePath, 文件内容);
            }
        }
        /// <summary>
        /// 保存文件对话框
        /// </summary>
        /// <param name="默认文件名"></param>
        /// <param name="文件内容"></param>
        public static string 保存文件对话框(string 默认文件名, string 文件内容)
        {
            // Same dialog as 保存文件对话框0, but it also returns the file name without its directory.
            var 保存对话框1 = new SaveFileDialog();
            保存对话框1.Filter = "Csv随机数据文件(*.csv)|*.csv|Txt文本文件|*.txt|Dat文档文件|*.dat|所有文件|*.*";
            保存对话框1.RestoreDirectory = true;
            保存对话框1.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            保存对话框1.FileName = 默认文件名;//默认地址
            string filePath;
            bool bbb = 保存对话框1.ShowDialog() == DialogResult.OK;
            if (bbb)
            {
                filePath = 保存对话框1.FileName;
                File.WriteAllText(filePath, 文件内容);
            }
            // Runs whether or not the user confirmed, so on cancel the returned name comes from
            // whatever FileName the dialog holds, not from a saved file.
            var fileInfo = new FileInfo(保存对话框1.FileName);
    string fileName1 =fileInfo.Name;
                return fileName1;
        }

        /// <summary>
        /// 把无空行的坐标点变为列表模式，并以空格分开坐标
        /// </summary>
        /// <param name="串"></param>
        /// <returns></returns>

        public static List<string[]> TextBoxToList1(TextBox 串)
        {
            // A line made only of spaces survives this filter and becomes a one-element array
            // holding an empty string, so callers reading fields 1 and up throw
            // IndexOutOfRangeException on it.
            var a = TextBoxToList(串);
            a = a.ToList().Where(r => !string.IsNullOrEmpty(r)).ToList();
    List<string[]> b =串列表变一维数组列表(a);
    List<string[]> 一维数组列表 =b;
    return 一维数组列表;
        }
        /// <summary>
        /// 把文本串变一维数组列表。
        /// </summary>
        /// <param name="串"></param>
        /// <returns></returns>
        public static List<string> TextBoxToList(TextBox 串)
        {
            // Splits only on CRLF, so text with bare LF line breaks stays a single line.
            var 分开 = new string[] { "\r\n" };
            var a3 = 串.Text.Split(分开, StringSplitOptions.RemoveEmptyEntries);
    List<string> 一维数组字符 =a3.ToList();
    return 一维数组字符;
        }
        /// <summary>
        /// 把带行分开的串变为一维数组列表。
        /// </summary>
        /// <param name="串列表"></param>
        /// <returns></returns>
        public static List<string[]> 串列表变一维数组列表(List<string> 串列表)
        {
            // Keeps line order, so row i here matches line i of the filtered text and index i of
            // any 点名 array built from it.
            List<string[]> 坐标行集 = new List<string[]>();
            foreach (var a1 in 串列表)
            {
                var 一维数组 = 串变一维数组(a1);
                坐标行集.Add(一维数组);
            }
            return 坐标行集;
        }
        /// <summary>
        /// 把一串以空格分开的变为一维数组。
        /// </summary>
        /// <param name="串"></param>
        public static string[] 串变一维数组(string 串)
        {
            // Trim removes outer blanks; a run of inner spaces counts as one separator.
            var 一维数组 = System.Text.RegularExpressions.Regex.Split(串.Trim(), " +"); //去除行首行尾的空格
    // Tabs and other whitespace between fields are not separators; only the ASCII space is.
    return 一维数组;
        }
        /// <summary>
        /// 把列表变为二维数组
        /// </summary>
        /// <param name="公共点"></param>
        /// <returns></returns>
        public static Double[, ] 列表变二维数组(List<string[]> 公共点)
        {
            // Needs every row to have at least four fields (name, x, y, z); a three-field row
            // throws IndexOutOfRangeException.
            Double[,] 数值坐标 = new Double[公共点.Count, 3];
            for (int i = 0; i < 公共点.Count; i++)
            {

                数值坐标[i, 0] = Convert.ToDouble(公共点[i][1]);
                数值坐标[i, 1] = Convert.ToDouble(公共点[i][2]);
                数值坐标[i, 2] = Convert.ToDouble(公共点[i][3]);

            }
            return 数值坐标;
        }

}
}
