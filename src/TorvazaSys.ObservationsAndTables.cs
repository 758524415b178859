/*
 * Reads observation text files into line lists, shows double matrices in a maximized window grid,
 * and turns DataTables into HTML table strings. The one-dimensional 显示矩阵 reshapes its array into a
 * single column and hands it to the two-dimensional overload. That overload passes matrices with
 * more than four columns through Matrix.MatrixTurn, converts the values with Matrix.到String矩阵, and
 * builds the grid's table with 数组到表带行号, which adds a leading row-number column. 是否逗号分隔符 inspects
 * one line and ends the whole process when it finds too few commas.
 */
using System;
using System.IO;
using System.Collections.Generic; 
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torvaza.TorvazaSurveyingAndMaping;




namespace Torvaza
{
    public partial class TorvazaSys
    {
        #region 查找文件
        /// <summary>
        /// 浏览到文件夹
        /// </summary>
        /// <returns></returns>
        public static string 浏览到文件夹()
        {
            // Stays empty when the dialog is cancelled or closed, so callers receive "" instead of
            // a path.
            String 可行文件名="";
            FolderBrowserDialog 微软文件夹浏览框 = new FolderBrowserDialog(); //新建浏览文件夹对话框
            微软文件夹浏览框.Description = "请选择程序要加载函数文件的文件夹";
            // Only an OK result counts as a selection.
            bool 已选中了文件夹 = 微软文件夹浏览框.ShowDialog() == DialogResult.OK;
            if (已选中了文件夹)
                可行文件名 = 微软文件夹浏览框.SelectedPath;
            return 可行文件名;
        }
        #endregion
        #region 读观测值文档到String Liste

        public static List<string> 标准化观测值文件(string 观测值文件)
        {
            // Decoded with Encoding.Default, not an explicit UTF-8 encoding.
            string[] 观测数据行 = File.ReadAllLines(观测值文件, Encoding.Default);
            List<string> 观测数据链表 = 标准化观测值文件(观测数据行);
            return 观测数据链表;
        }
        public static List<string> 标准化观测值文件(string[] 观测数据行)
        {
           // Runs on the array before it is copied into a list, and 分隔符 comes from the enclosing
           // class.
           单空格分隔行数据(分隔符, 观测数据行);
           List<string> 观测数据链表 = 观测数据行.ToList();
            // Whitespace-only lines are dropped as well as empty ones: "   " trims to length 0.
            观测数据链表.RemoveAll(item => item.Trim().Length == 0);
            return 观测数据链表;
        }
        #endregion
        #region 得到 文本的 数组
        /// <summary>
        /// 得到文本的数组
        /// </summary>
        /// <param name="path"> 文本文件路径名</param>
        /// <returns>文本数组</returns>
        public static string[] 得到File无重复记录行数组(string path)
        {
            string[] s = File.ReadAllLines(path, Encoding.Default);
            {
                List<string> slist = s.ToList();
                // Only zero-length lines are removed here, so lines made of spaces stay, and
                // repeated lines are all kept.
                s = slist.Where(o => o.Length != 0).ToArray();

            }
            return s;
        }
        #endregion
        #region 将一个数组转换成 每行一个值的二维数组
        /// <summary>
        /// 将一个数组转换成 每行一个值的二维数组
        /// </summary>
        /// <param name="x"> 一维double数组</param>
        public static void 显示矩阵(double[] x)
        {
            double[,] var = 一维数组变二维数组(x);
            显示矩阵(var);
        }
        public static double[,] 一维数组变二维数组(double[] x)
        {
            double[,] var;
            // A single column with one row per element: [1, 2, 3] becomes a 3×1 array with
            // var[0,0]=1, var[1,0]=2 and var[2,0]=3.
            var = new double[x.Length, 1];
            for (int r = 0; r < x.Length; r++)
                var[r, 0] = x[r];
            return var;
        }
       

      

      

        #endregion

        #region 数据窗显示二维数组,大小20G

        /// <summary>
        /// 数据窗显示二维数组,大小20G,过长会变成科学计算法
        /// </summary>
        /// <param name="jz">double 二维数组</param>
        public static void 显示矩阵(double[,] jz)
        {
            // TablePrecision is only used as the grid font size in points.
            const int 列标号长度 = 4; float TablePrecision = 10;

            // A 3×5 matrix exceeds the four-column limit and goes through Matrix.MatrixTurn before
            // display, while a 5×3 matrix is shown as it is.
            if (jz.GetLength(1) > 列标号长度)
            {
                jz = (double[,])Matrix.MatrixTurn(jz);
            }
            Form dhj = new Form();
            dhj.WindowState = FormWindowState.Maximized;
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ColumnHeadersHeight = 30;
            //设置列样式
            DataGridViewCellStyle style = grid.DefaultCellStyle;
            style.Alignment = DataGridViewContentAlignment.MiddleRight;
            //当一共超过20列的时候,数值过大会变成e表达,不好阅读
            System.Data.DataTable dt;
            // Values become strings before the table is built, so the grid shows text columns.
            string[,] jzs = Matrix.到String矩阵(jz);
            dt = 数组到表带行号(jzs);

            grid.DataSource = dt;
            dhj.Controls.Add(grid);
            Font NewFont = new Font("Microsoft Sans Serif", TablePrecision, FontStyle.Bold);
            grid.Font = NewFont;
            // Show is non-modal, so the method returns while the window stays open.
            dhj.Show();
        }

        /// <summary>
        /// string数组到 DataTable,首列为行号
        /// </summary>
        /// <param name="数组">string 数组</param>
        /// <returns>转换好后的 DataTable</returns>
        /// 
        public static System.Data.DataTable 数组到表带行号(string[,] 数组)
        {
            DataTable dtValue = new DataTable();

            DataRow dr;
            //列数
            for (int j = 0; j < 数组.GetLength(1) + 1; j++)
            {
                // One more column than the array has, named "0", "1", … ; column "0" holds the row
                // number.
                dtValue.Columns.Add((j).ToString());
            }

            //每行
            for (int i = 0; i < 数组.GetLength(0); i++)
            {
                dr = dtValue.NewRow();
                for (int j = 0; j < 数组.GetLength(1) + 1; j++)
                {
                    // Column 0 gets a 1-based row number and column j gets 数组[i, j-1]: for a 2×2
                    // array, row 0 is "1", 数组[0,0], 数组[0,1].
                    if (j == 0)
                        dr[j.ToString()] = (i + 1).ToString();
                    else
                        dr[j.ToString()] = "" + 数组[i, j - 1];
                }
                

                dtValue.Rows.Add(dr);
            }

            return dtValue;
        }

        /// <summary>
        /// 网页显示 DataTable结果
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="表格标题">表格标题</param>
        public static string DataTableToHtml1(DataTable dt, string 表格标题)
        {
            string html = "";
            html += "";
            string p = "<p align=\"Center\" >" + 表格标题 + "</p>";
            html = html + p;
            html += "<table border=\"1\" align=\"Center\"> ";
            /*************写表头******************/
            html += "<tbody>";    //写列名
            html += "<tr>";
            // The header row uses the column names, so a table from 数组到表带行号 shows headers "0",
            // "1", "2"….
            foreach (DataColumn 列 in dt.Columns)
            {
                html += "<th>";
                html = html + 列.ColumnName;
                html += "</th>";
            }
            html += "</tr>";
         
            /***************写数据区域**********************************/

            for (int r = 0; r < dt.Rows.Count; r++)
            {
                html += "<tr>";
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                        // Each cell value is appended as its string form, with no HTML encoding.
                        html += "<td>" + dt.Rows[r][c] + "</td>";
                }
                html += "</tr>";
            }
            html += "</tbody>";
            html += "</table>";
            /********************/

            html += "";
            return html;
        }

        /// <summary>
        /// 网页显示 DataTable结果
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="表格标题">表格标题</param>
        public static string DataTableToHtml(DataTable dt, string 表格标题)
        {
            string html = "";
            html += "";
            string p = "<p align=\"Center\" >" + 表格标题 + "</p>";
            html = html + p;
            html += "<table border=\"1\" align=\"Center\"> ";
            // Cell template whose {0} receives the width in pixels.
            string 单元格 = "<td width=\"{0}\">";
            html += "<tbody>";

            for (int i = 0; i < dt.Rows.Count; i = i + 1)
            {
                html += "<tr>";
                // Starts at column 1, skipping the row-number column that 数组到表带行号 adds, and writes
                // no header row.
                for (int j = 1; j < dt.Columns.Count; j = j + 1)
                {
                    // The first shown column is 300 wide and every later one is 200 wide.
                    if (j == 1)
                        html = html + string.Format(单元格, 300) + dt.Rows[i][j] + "</td>";
                    else
                        html = html + string.Format(单元格, 200) + dt.Rows[i][j] + "</td>";
                }
                html += "</tr>";
            }
            html += "</tbody>";
            html += "</table>";
            /********************/

            html += "";
            return html;
        }
        #endregion
        /// <summary>
        /// 测是一个字符串是否为逗号分隔符的字符串
        /// </summary>
        /// <param name="数据文件字符串">第一行字符串</param>
        /// <returns> 是否逗号字符</returns>
        public static bool 是否逗号分隔符(string 数据文件字符串)
        {
            int 数据文件字符串长度;
            bool isSplitByComma;

            // ASCII and full-width commas are counted together.
            数据文件字符串长度 = 数据文件字符串.Where(c => c == ',').Count();
            // ASCII and full-width commas add up to a single count: "a,b，c" counts 2.
            数据文件字符串长度 += 数据文件字符串.Where(c => c == '，').Count();
            // A line with no commas of either kind is treated as not comma-separated.
            if (数据文件字符串长度 == 0)
            {
                isSplitByComma = false;
            }
            else
            {
                // A count of 1 to 8 shows a message box and then calls Environment.Exit(0), ending
                // the process instead of returning; 9 or more returns true.
                if (数据文件字符串长度 < 9)
                {
                    MessageBox.Show("数据文件格式不正确");
                    Environment.Exit(0);
                }
                isSplitByComma = true;
            }

            return isSplitByComma;

        }
    }
}
