/*
 * Writes double arrays to the console or to comma-separated text files, and pads numeric strings
 * into fixed-width columns. Each value is first rounded by 计算.四舍六入 to the requested number of
 * decimals, so midpoints round to the even digit. The file writers that take a path or use
 * d:\tttt.csv delete the file first and then append value by value, so each call replaces the
 * earlier output. 输出二维数组到文件 deletes nothing, so successive calls pile up in one file.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web;

using Torvaza;
using Torvaza.TorvazaSurveyingAndMaping;
namespace Torvaza
{
    public partial class TorvazaSys
    {
        #region  输出打印类函数
        public static void 输出二维数组(string 文件路径, double[,] x, int n)
        {
            // Deleting first means the appends below start from an empty file instead of adding to
            // old output.
            System.IO.File.Delete(文件路径);
            //输出没有行列标号的数据体
            for (int i = 0; i < x.GetLength(0); i++)
            {
                for (int j = 0; j < x.GetLength(1); j++)
                {
                    // Every value, the last in a row included, is followed by ", ", so each line
                    // ends with a trailing separator; a 2×2 array gives "1, 2, " and "3, 4, ".
                    System.IO.File.AppendAllText(文件路径, Convert.ToString(计算.四舍六入(x[i, j], n)) + ", ");
                }
                // Rows end with a bare "\n", not Environment.NewLine.
                System.IO.File.AppendAllText(文件路径, "\n");
            }
        }
        /// <summary>
        /// 输出二维数组到D盘
        /// </summary>
        public static void 输出二维数组到D盘(double[,] x, int n)
        {
            // The path is fixed, so each call overwrites the result of the previous call to either
            // D-drive method.
            string 文件路径 = @"d:\tttt.csv";
            System.IO.File.Delete(文件路径);
            for (int i = 0; i < x.GetLength(0); i++)
            {
                for (int j = 0; j < x.GetLength(1); j++)
                {
                    System.IO.File.AppendAllText(文件路径, Convert.ToString(计算.四舍六入(x[i, j], n)) + ", ");
                }
                System.IO.File.AppendAllText(文件路径, "\n");
            }
        }
        /// <summary>
        /// 输出一维数组到屏
        /// </summary>
        public static void 输出一维数组(double[] x, int n)
        {
            for (int i = 0; i < x.GetLength(0); i++)
            {
                // The values stay on one console line, and the line is ended only after the loop.
                Console.Write(Convert.ToString(计算.四舍六入(x[i], n)) + ", ");
            }
            Console.WriteLine();
        }
        public static void 输出一维数组(string 文件路径, double[] x, int n)
        {
            System.IO.File.Delete(文件路径);
            for (int i = 0; i < x.GetLength(0); i++)
            {
                System.IO.File.AppendAllText(文件路径, Convert.ToString(计算.四舍六入(x[i], n)) + ", ");
            }
            System.IO.File.AppendAllText(文件路径, "\n");
        }
        /// <summary>
        /// 输出一维数组到D盘
        /// </summary>
        public static void 输出一维数组到D盘(double[] x, int n)
        {
            string 文件路径 = @"d:\tttt.csv";
            System.IO.File.Delete(文件路径);
            for (int j = 0; j < x.GetLength(0); j++)
            {
                System.IO.File.AppendAllText(文件路径, Convert.ToString(计算.四舍六入(x[j], n)) + ", ");//列间用","号分隔
            }
            System.IO.File.AppendAllText(文件路径, "\n");
        }

        /// <summary>
        /// 输出带行标头的二维数组到屏
        /// </summary>
        public static void OutputArray2(double[,] x, int n, bool bl)
        {
            for (int i = 0; i < x.GetLength(0); i++)
            {
                // Each row is prefixed with its zero-based index, e.g. "R0  1.5, 2, ".
                Console.Write("R" + i + "  ");
                for (int j = 0; j < x.GetLength(1); j++)
                {
                    Console.Write(Convert.ToString(计算.四舍六入(x[i, j], n)) + ", ");
                }
                Console.WriteLine();
            }
        }

        public static void 输出二维数组到文件(double[,] x, int d, string 输出文件)
        {
            // No delete is done here, so the header line and the rows are appended after whatever
            // the file already holds.
            System.IO.File.AppendAllText(输出文件, "办公之友" + '\n');
            for (int i = 0; i < x.GetLength(0); i++)
            {
                //有行标头
                System.IO.File.AppendAllText(输出文件, i.ToString() + ", ");
                for (int j = 0; j < x.GetLength(1); j++)
                {
                    System.IO.File.AppendAllText(输出文件, 计算.四舍六入(x[i, j], d).ToString() + ", ");
                }
                System.IO.File.AppendAllText(输出文件, "\n");
            }
        }
        /// <summary>
        /// 输出二维数组的对角线
        /// </summary>
        public static void OutputArray2DiagonalLine(double[,] x, int n, bool bl)
        {
            for (int i = 0; i < x.GetLength(0); i++)
            {
                // Only x[i, i] is read for each row, so the array needs at least as many columns
                // as rows.
                Console.Write("C{0}= {1}", i.ToString(), Convert.ToString(计算.四舍六入(x[i, i], n)) + ", ");
                Console.WriteLine();
            }
        }
        public static void OutputArray1(double[] x, int n, bool bl)
        {
            for (int i = 0; i < x.GetLength(0); i++)
            {
                Console.Write("C{0}= {1}", i.ToString(), Convert.ToString(计算.四舍六入(x[i], n)));
                Console.WriteLine();
            }
        }


        #endregion
        #region  数字转化为格式化字符串
        public static String NumericToFormatString(string str, int i, int j) //使str变成单精度格式的字符串
        {
            String[] strArray; String str1; bool k;

            // An empty input is formatted as zero; with i = 3 and j = 2 it becomes " 0.0 ".
            k = str == "";
            if (k)
            {
                str = "0.0";
            }

            // A point is appended, so strArray[1] exists (empty) also for a number written without
            // one.
            strArray = (str.Trim() + ".").Split(new Char[] { '.' });

            // The integer part is right-aligned in i - 1 characters, leaving one place for the
            // point; "3.5" with i = 5, j = 3 gives "   3.5  ".
            strArray[0] = strArray[0].PadLeft(i - 1);

            // The fraction is left-aligned and padded with spaces, not zeros, to j characters.
            strArray[1] = strArray[1].PadRight(j);

            str1 = strArray[0] + "." + strArray[1];

            return str1;
        } 
        #endregion
    }

    /// <summary>
    /// 计算用的舍入。
    /// </summary>
    public static class 计算
    {
        /// <summary>
        /// 四舍六入五成双，保留n位小数。
        /// </summary>
        public static double 四舍六入(double x, int n)
        {
            // Midpoints go to the even neighbour: with n = 0, 2.5 becomes 2 and 3.5 becomes 4.
            return Math.Round(x, n, MidpointRounding.ToEven);
        }
    }
}
