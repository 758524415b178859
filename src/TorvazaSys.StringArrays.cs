using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Media.Media3D;
using VB = Microsoft.VisualBasic;

namespace Torvaza
{
    public partial class TorvazaSys
    {
        #region 从字符串中去掉重复的元素

        /// <summary>
        /// 从字符串中去掉重复的元素
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string 去掉重复的字符串项(string[] x)
        {
            string s = "";
            string [] xx = x;

            for(int i = 0; i < xx.Length; i++)
            {
                string t = xx[i];
                // Each kept item is followed by FgStr(1), so the item is looked for whole, between
                // separators; an item only contained in a kept one (such as "1" in "12") is kept.
                bool ts = (FgStr(1) + s).Contains(FgStr(1) + t + FgStr(1));
                if (ts == false)
                {
                    s = s + t + FgStr(1);
                }
            }

            s = s.Trim();
            //去掉串尾的分隔符
            while (s.Length > 0 && s.Substring(s.Length - 1) == FgStr(1))
            {
                s = s.Substring(0, s.Length - 1);
            }
            return s;
        }

        #endregion

        #region 字符串数组去重
        /// <summary>
        /// 从字符串中去掉重复的元素
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string[] 去掉重复的字符串元素(string[] x)
        {
            // The same whole-item pass as 去掉重复的字符串项, its string then split at the separators.
            return 去掉重复的字符串项(x).Split(',');
        }
        #endregion

        #region 提取重复字符串返回泛型

        /// <summary>
        /// 提取重复字符串
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static List<string> 提取重复字符串(string[] x)
        {
            List<string> 元素u = new List<string> { };//存储唯一元素
            foreach (string s in x)
            {
                // List.Contains compares whole strings, so unlike the substring-based methods
                // above only exact repeats are removed, and the first occurrence order is kept.
                bool hasValue = 元素u.Contains(s);
                if (hasValue == false)
                {
                    元素u.Add(s);
                    continue;
                }
            }
            return 元素u;
        }

        #endregion

        #region 提取重复字符串返回泛型

        /// <summary>
        /// 提取重复字符串
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static List<string> 提取重复字符串1(List<string> x)
        {
            List<string> 元素u = new List<string> { };//存储唯一元素
            foreach (string s in x)
            {
                bool hasValue = 元素u.Contains(s);
                if (hasValue == false)
                {
                    元素u.Add(s);
                    continue;
                }
            }
            return 元素u;
        }

        #endregion

        #region 提取重复字符串返回的泛型转换为数组

        /// <summary>
        /// 提取重复串,泛型转换成数组返回
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string[] 提取重复字符串(List<string> x)
        {
            List<string> 元素u = new List<string> { };//存储唯一元素

            List<string> 元素1 = new List<string> { };//存储重复元素

            foreach (string s in x)
            {
                // The first occurrence goes to the unique list and every later occurrence goes to
                // the result, so an item seen three times appears twice in the returned array.
                bool hasValue = 元素u.Contains(s);
                if (hasValue == false)
                {
                    元素u.Add(s);
                    continue;
                }
                else
                {
                    元素1.Add(s);
                    continue;
                }
            }

            string[] s1 = 元素1.ToArray();
            return s1;
        }
        #endregion

        #region 分隔符
        /// <summary>
        /// 按序号取分隔符：0为空格，1为逗号。
        /// </summary>
        /// <param name="序号"></param>
        /// <returns></returns>
        public static string FgStr(int 序号)
        {
            return new string[] { " ", "," }[序号];
        }
        #endregion

        #region 字符串数组合并为一个串
        /// <summary>
        /// 将字符串数组合并为一个串
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string 合并字符串为一个串(string[] x)
        {
            string s = "";
            string[] xx = x;

            for (int i = 0; i < xx.Length; i++)
            {
                string t = xx[i];
                s = s + t + FgStr(0);
            }
            s = s.Trim();
            // Every space is replaced, including spaces inside the items themselves, so an item
            // like "a b" is split into two comma-separated fields.
            s = s.Replace(' ', ',');
            return s;
        }
        #endregion

        #region 分解字符串为参数数组
        /// <summary>
        /// 分解字符串为参数数组
        /// </summary>
        /// <param name="参数"></param>
        /// <param name="text参数1"></param>
        /// <returns></returns>
        public static int 分解字符串(out double[] 参数, TextBox text参数1)
        {
            int n = 0;//数组大小

            string a;//检测最后1个字符是否是分隔符
            string[] b;//顺次存储每一个参数值

            // Blank or whitespace-only text gives zero values and a null array, so callers must
            // check the returned count before reading the array.
            bool c = text参数1.Text.Trim() == "";

            if(c != true)
            {
                a = (text参数1.Text);
                // Each pass cuts one character measured from the current length but reads again
                // from the original text, so the loop keeps shortening until no trailing FgStr(0)
                // remains.
                while (a.Substring(a.Length-1) == FgStr(0))
                {
                    a = text参数1.Text.Substring(0, a.Length - 1) ;
                }

                b = a.Split(分隔符, StringSplitOptions.RemoveEmptyEntries);

                n = b.Length;

                参数 = new double[n];

                for (int i = 0; i < b.Length; i++)
                {
                    参数[i] = Convert.ToDouble(b[i]);
                }
            }
            else
            {
                参数 = null;
            }
            return n;
        }
        #endregion

        #region "多行串"转换为"实数数组"
        /// <summary>
        /// 字符串转换为数字类型数组
        /// </summary>
        /// <param name="text">待转换的字符串</param>
        /// <returns>返回转换后的浮点数数组</returns>
        /// <para>   目标源数组结构如下   </para>
        /// <para>   x0   y0   z0  </para>
        /// <para>   x1   y1   z1  </para>
        /// <para>   x2   y2   z2  </para>
        /// <para>   x3   y3   z3  </para>
        /// <para>   x4   y4   z4  </para>
        public static double[,] 多行串转换为实数数组(string text, out string[] 原坐标s, out int 点数)
        {
            // Text is split only on '\n'; a '\r' left by Windows line endings on inner lines is
            // removed later when each line is trimmed.
            原坐标s = text.Trim().Split(new char[] { '\n' });
            double[,] pa1 = 多行串转换为实数数组(原坐标s, out 点数);
            return pa1;
        }

        //<summary>
        //    字符串转换为数字类型数组
        //</summary>
        //<param  name "text">待转换的字符串</param>
        //<returns>返回转换后的浮点数数组</returns>
        //<para>   目标源数组结构如下   </para>
        //<para>   x0   y0   z0  </para>
        //<para>   x1   y1   z1  </para>   
        //<para>   x2   y2   z2  </para>
        //<para>   x3   y3   z3  </para>      
        //<para>   x4   y4   z4  </para>
        //<para>   x5   y5   z5  </para>
        //函数重载1；
        public static double[,] 多行串转换为实数数组(string text, out int 点数)
        {
            string[] 原坐标s = text.Trim().Split(new char[] { '\n' });

            double[,] pa1 = 多行串转换为实数数组(原坐标s, out 点数);

            return pa1;
        }

        //<summary>
        //    字符串转换为数字类型数组
        //</summary>
        //<param  name "text">待转换的字符串</param>
        //<returns>返回转换后的浮点数数组</returns>
        //<para>   目标源数组结构如下   </para>
        //<para>   x0   y0   z0  </para>
        //<para>   x1   y1   z1  </para>   
        //<para>   x2   y2   z2  </para>
        //<para>   x3   y3   z3  </para>      
        //<para>   x4   y4   z4  </para>
        //<para>   x5   y5   z5  </para>
        //函数重载2；
        public static double[,] 多行串转换为实数数组(string text, out int 点数, out string[] 点名)
        {
            string[] 原坐标s = text.Trim().Split(new char[] { '\n' });

            double[,] pa1 = 多行串转换为实数数组(原坐标s, out 点数, out 点名);

            return pa1;
        }

        //<summary>
        // 通过坐标列表文件得到二维数组
        //<summary>
        //<param 坐标文件名>坐标文件</param>
        //<returns>返回转换后的浮点数数组</returns>
        // <para>   目标源字符串坐标结构如下   </para>
        // <para>  11091.231  5210.123  2156.950  </para>
        // <para>  11892.950  5789.578  2788.219 </para>
        // <para>  10872.656  6533.878  2567.268 </para>
        // <para>  11646.156   7539.263  2742.999 </para>
        public static double[,] 坐标文件得到二维数组(string 坐标文件名)
        {
            string 坐标文件内容;
            string[] 坐标;
            double[,] twoMatrix;

            坐标文件内容 = 读取文本文件(坐标文件名);
            坐标 = 分批(坐标文件内容);
            int n;
            twoMatrix = 多行串转换为实数数组(坐标, out n);

            return twoMatrix;
        }
        #endregion

        /// <summary>
        /// 读取文本文件的全部内容
        /// </summary>
        public static string 读取文本文件(string 文件名)
        {
            return File.ReadAllText(文件名);
        }

        /// <summary>
        /// 把文本分成行
        /// </summary>
        public static string[] 分批(string 文本)
        {
            return 文本.Trim().Split(new char[] { '\n' });
        }

        #region 将"字符串数组"转换为"数字类型数组"

        /// <summary>
        /// 将多行字符串转换为数字类型数组twoMatrix.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        /// <para>   目标源数组结构如下   </para>
        /// <para>   x0   y0   z0  </para>
        /// <para>   x1   y1   z1  </para>
        /// <para>   x2   y2   z2  </para>
        /// <para>   x3   y3   z3  </para>
        /// <para>   x4   y4   z4  </para>
        public static double[,] 多行串转换为实数数组(string text)
        {
            int 点数;
            string[] 原坐标s = text.Trim().Split(new char[] { '\n' });

            double[,] pa1 = 多行串转换为实数数组(原坐标s, out 点数);

            return pa1;
        }

        public static double[,] 多行串转换为实数数组(string text, out string[] 点名)
        {
            int 点数;
            string[] 原坐标s = text.Trim().Split(new char[] { '\n' });

            double[,] pa1 = 多行串转换为实数数组(原坐标s, out 点数, out 点名);

            return pa1;
         }
        #endregion

        #region 将字符串数组 Matrix 转换为数字类型数组twoMatrix
        /// <summary>
        /// 将字符串数组 Matrix 转换为数字类型数组twoMatrix.
        /// </summary>
        /// <param name="原坐标s"></param>
        /// <returns></returns>
        /// <para>   目标源数组结构如下   </para>
        /// <para>   x0   y0   z0  </para>
        /// <para>   x1   y1   z1  </para>
        /// <para>   x2   y2   z2  </para>
        /// <para>   x3   y3   z3  </para>
        /// <para>   x4   y4   z4  </para>
        public static double[,] 多行串转换为实数数组(string[] 原坐标s, out int 点数)
        {
            // The point count is the number of lines, so a blank line inside the text still counts
            // as a point and then fails to parse.
            点数 = 原坐标s.Length;
            double[,] outmatrix;

            // Separators are unified in place, so the caller's array is changed as well as the
            // parsed result.
            单空格分隔行数据(分隔符, 原坐标s);//统一数组内的分隔符

            outmatrix = 字符串数组To双精度数组(原坐标s);
            return outmatrix;
        }

        public static double[,] 多行串转换为实数数组(string[] 原坐标s, out int 点数, out string[] 点名)
        {
            点数 = 原坐标s.Length;

            单空格分隔行数据(分隔符, 原坐标s);//统一数组内的分隔符

            double[,] outmatrix1 = 字符串数组To双精度数组(原坐标s, out 点名);

            return outmatrix1;
        }

        public static double[,] 字符串数组To双精度数组(string[] 原坐标s)
        {
            double[,] outmatrix = new double[,] { };
            string[] 点名 = null;

            outmatrix = 字符串数组To双精度数组(原坐标s, out 点名);
            
            return outmatrix;
        }
                

        /// <summary>
        /// 函数重载，将将字符串数组 Matrix 转换为数字类型数组twoMatrix
        /// </summary>
        /// <param name="原坐标s"></param>
        /// <param name="点名"></param>
        /// <returns></returns>
        /// <para>   目标源数组结构如下   </para>
        /// <para>   点名0  x0  y0   z0</para>
        /// <para>   点名1  x1  y1   z1</para>
        /// <para>   点名2  x2  y2   z2</para>
        /// <para>   点名3  x3  y3   z3</para>
        /// <para>   点名4  x4  y4   z4</para>
        public static double[,] 字符串数组To双精度数组(string[] 原坐标s,string[] 点名)
        {

            double[,] outmatrix = new double[,] { };

            outmatrix = 字符串数组To双精度数组(原坐标s, out 点名);

            return outmatrix;
        }

        public static double[,] 字符串数组To双精度数组(string[] 原坐标s, out string[] 点名)
        {

            int 点数, 列数, 首行列数;
            double[,] outmatrix = new double[,] { };
            string[] s1;

            点数 = 原坐标s.Length;

            for (int i = 0; i < 点数; i++)
            {
                // Lines are trimmed in place, which alters the array the caller passed in.
                原坐标s[i] = 原坐标s[i].Trim();
            }

            // A run of spaces between values counts as one separator.
            列数 = 原坐标s[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;

            点名 = new string[点数];
            outmatrix = new double[点数, 3];
            s1 = null;
            // The layout is decided from the first line only: every later line is read with the
            // same column count, so a shorter line throws IndexOutOfRangeException.
            首行列数 = 原坐标s[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;

            for (int i = 0; i < 点数; i++)
            {
                s1 = 原坐标s[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // With four columns the first field is kept as the point name and the remaining
                // three fill x, y and z, e.g. "P1 100 200 30" gives name P1 and row {100, 200,
                // 30}.
                if (首行列数 == 4)//4列时首列为点名
                {
                    点名[i] = s1[0];
                    for (int j = 1; j < 列数; j++)
                    {
                        outmatrix[i, j - 1] = Convert.ToDouble(s1[j]);
                    }
                }
                else if (首行列数 == 3)//原坐标字符串列数  等3的处理方案
                {
                    for (int j = 0; j < 列数; j++)
                    {
                        outmatrix[i, j] = Convert.ToDouble(s1[j]);
                    }
                }
            }

            return outmatrix;
        }

        #endregion

        #region 将二维数组转化为坐标列表

        /// <summary>
        /// 将二维数组转化为坐标列表
        /// </summary>
        /// <param name="pa1"></param>
        /// <returns></returns>
        public static List<Point3D> 数组转列表(double[,] pa1)
        {
            List<Point3D> xyz = new List<Point3D>();//坐标列表

            // Each row must have at least three columns; the first three are taken as X, Y and Z
            // and any further columns are ignored.
            for (int i = 0; i <= pa1.GetUpperBound(0); i++)
            {
                // A new point is built for every row so each list entry holds its own coordinates.
                Point3D p1 = new Point3D();//初始化为,使用一次就增添一次;
                p1.X = pa1[i, 0];
                p1.Y = pa1[i, 1];
                p1.Z = pa1[i, 2];

                xyz.Add(p1);
            }
            return xyz;
        }
        #endregion

        #region 列表变数组
        public static void 列表变数组(List<Point3D> xyz,
                                 ref double[] Ax, ref double[] By)
        {
            List<double> Ax1 = new List<double> { };//横坐标列表
            List<double> By1 = new List<double> { };//坐标列表

            // Only X and Y are copied; Z is dropped, and the two arrays always have the same
            // length as the list.
            foreach (Point3D p1 in xyz)
            {
                Ax1.Add(p1.X);
                By1.Add(p1.Y);
            }
            Ax = Ax1.ToArray();
            By = By1.ToArray();
        }
        #endregion

        #region 读文件系列
        /// <summary>
        /// 绝对路径分项,提取目录,文件名,扩展名,主文件名
        /// </summary>
        /// <param name="绝对路径"></param>
        /// <returns></returns>
        public static string[] 绝对路径分项(string 绝对路径)
        {
            string[] 文件详情 = new string[] { };

            文件详情 = new string[4];

            // DirectoryInfo is used only to split the string, so the path does not need to exist
            // or be a folder.
            DirectoryInfo 文件夹signin = new DirectoryInfo(绝对路径);

            // The name is removed with Replace, so if the same text also occurs earlier in the
            // path, that part is removed as well, e.g. a folder named like the file.
            文件详情[0] = 文件夹signin.FullName.Replace(文件夹signin.Name, "");
            文件详情[1] = 文件夹signin.Name;
            文件详情[2] = 文件夹signin.Extension;
            // Removing the extension with Replace also removes the same text wherever it appears
            // in the name, e.g. "a.txt.txt" gives "a".
            文件详情[3] = 文件详情[1].Replace(文件详情[2], "");


            return 文件详情;
        }
        #endregion

        /// <summary>
        /// 文件是否存在
        /// </summary>
        public static bool 存在文件(string 文件名)
        {
            return File.Exists(文件名);
        }

        /// <summary>
        /// 复制文件，可覆盖
        /// </summary>
        public static void 复制(string 源文件, string 目标文件, bool 覆盖)
        {
            File.Copy(源文件, 目标文件, 覆盖);
        }

        /// <summary>
        /// 显示消息对话框
        /// </summary>
        public static DialogResult 对话框(string 消息)
        {
            return MessageBox.Show(消息);
        }

        #region 文件备份的目标
        /// <summary>
        /// 文件备份的目标
        /// </summary>
        /// <param name="源文件绝对路径"></param>
        /// <param name="文件名前缀"></param>
        /// <param name="备份绝对路径"></param>
        /// <returns></returns>
        public static string 备份文件(string 源文件绝对路径, string 文件名前缀, string 备份绝对路径)
        {
            string 目标 = "";

            string[] a = 绝对路径分项(源文件绝对路径);

            if (存在文件(源文件绝对路径))
            {
                if (备份绝对路径 == "")
                {
                    // With no backup folder the copy goes next to the source, named prefix + main
                    // name + extension, e.g. "C:\\d\\pts.txt" with prefix "bak_" gives
                    // "C:\\d\\bak_pts.txt".
                    目标 = a[0] + 文件名前缀 + a[3] + a[2];
                }
                else
                    目标 = 备份绝对路径 + "\\" + 文件名前缀 + a[3] + a[2];

                // The third argument allows an existing backup of the same name to be overwritten.
                复制(源文件绝对路径, 目标, true);
            }
            else
            {
                // When the source is missing no copy is made and an empty string is returned, so
                // callers can test the result for "".
                对话框("备份源数据文件:" + "[" + 源文件绝对路径 + "]"  + "[不存在]");
            }

            return 目标;
        }

        /// <summary>
        /// 函数重载 备份文件
        /// </summary>
        /// <param name="文件名绝对路径"></param>
        /// <param name="文件名前缀"></param>
        /// <returns></returns>
        public static string 备份文件(string 文件名绝对路径, string 文件名前缀)
        {
            // Passing "" as the folder makes the backup land in the source file's own directory.
            string 目标 = 备份文件(文件名绝对路径, 文件名前缀, "");
            return 目标;
        }

        #endregion
    }
}
