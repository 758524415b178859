/*
 * Converts latitude and longitude strings in coordinate tables between angle formats and writes
 * the converted tables out as results. The four 大地坐标… methods work alike: each copies the incoming
 * table, rewrites columns 1 and 2 of every row except the first and last, and hands the copy to
 * 输出到文件. That method turns the array into a DataTable, then passes it to both the result saver and
 * the web-page builder. The DMStoDpMS methods use 角度单位转换 instead, and change the caller's array in
 * place. The other helpers check the digit count of Ey and build the output folder.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
using System.Data;
using Torvaza.TorvazaSurveyingAndMaping; 
namespace Torvaza
{
    public partial class TorvazaSys
    {
        /// <summary>
        /// 主要用于坐标输出前检查Ey整数部分的位数
        /// </summary>
        /// <param name="Ey"></param>
        /// <returns></returns>
        public static int Ey坐标位数检查(double Ey)//坐标位数检查
        {
            // The cast truncates toward zero, so 38512345.67 gives 38512345, which has 8 digits. A
            // minus sign also counts in the length.
            int Ey整数 = (int)Ey;
            int 总位数 = Ey整数.ToString().Length;

            // A warning is shown only for lengths above 3 that are not 8, so short values pass
            // silently. The count is returned in every case.
            if (总位数 != 8 && 总位数 > 3)
            {
                MessageBox.Show("坐标过长，无法保存！");
            }
            return 总位数;
        }


        /// <summary>
        /// 主要用于获取当前计算机的保存路径，文件夹不存在时创建
        /// </summary>
        /// <param name="当前文件夹"></param>
        /// <param name="项目名称"></param>
        /// <returns></returns>
        public static string 设置当前保存路径(string 当前文件夹, string 项目名称)
        {
            Console.WriteLine(当前文件夹);
            // The path is built by plain concatenation, so 当前文件夹 must already end with a
            // separator. The result always ends with "/".
            当前文件夹 = 当前文件夹 + "项目成果" + 当前时间串 + 项目名称 + "/";
            if (!Directory.Exists(当前文件夹))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(当前文件夹);
            }
            Console.WriteLine(当前文件夹);

            string 计算机路径 = 当前文件夹;
            return 计算机路径 ;
        }



        /// <summary>
        /// 把坐标串的度分秒转换为度的小数DmsToDp
        /// </summary>
        /// <param name="原坐标串"></param>
        /// <returns></returns>
        public static string[,] DMStoDpMS_点名NxEy(string[,] 原坐标串)
        {

            //把坐标串的度分秒转换为度的小数DmsToDp
            for (int i = 0; i < 原坐标串.GetLength(0); i++)
            {
                // Column 0 is left unchanged. The caller's array is rewritten in place, because
                // the same reference is returned.
                原坐标串[i, 1] = 角度单位转换(原坐标串[i, 1]);
                原坐标串[i, 2] = 角度单位转换(原坐标串[i, 2]);

            }
            return 原坐标串;
          
        }

        

        /// <summary>
        /// NxEy,度分秒单位顺序把坐标串的度分秒转换为度的小数DmsToDp
        /// </summary>
        /// <param name="原坐标串"></param>
        /// <returns></returns>
        public static string[,] DMStoDpMS_NxEy(string[,] 原坐标串)
        {
           
            for (int i = 0; i < 原坐标串.GetLength(0); i++)        //把坐标串的度分秒转换为度的小数DmsToDp
            {
                // This differs from the method above only in converting columns 0 and 1 instead of
                // 1 and 2.
                原坐标串[i, 0] = 角度单位转换(原坐标串[i, 0]);
                原坐标串[i, 1] = 角度单位转换(原坐标串[i, 1]);

            }
            return 原坐标串;
        }


        // 把度分秒转换为度   -----角度展点（NxEy）
        /// <summary>
        /// 角度单位转换
        /// </summary>
        /// <param name="角度串"></param>
        /// <returns></returns>
        public static string 角度单位转换(string 角度串)
        {

            // Colon input is only reshaped into the ° form, not parsed into a number. For example,
            // "10:5:3.25" becomes "10°05" + "03" + "25" = "10°050325", with the decimal point
            // dropped.
            if (角度串.Contains(":"))
            {
                string[] 角度集合 = 角度串.Split(':');//1.角度10：10：20
                if (角度集合.Length == 3)//条件 角度串＝10：10：20  [0]10      [1]10      [2]20   
                {
                    // After the warning, the over-long minutes are still used as they stand.
                    if (角度集合[1].Length > 2)
                    {
                        MessageBox.Show(角度串 + "：分的位数超过两位！", "提示");
                    }
                    if (角度集合[1].Length == 1)
                    {
                        角度集合[1] = "0" + 角度集合[1];
                    }
                    if (角度集合[1].Length == 0)
                    {
                        角度集合[1] = "00";
                    }

                    // An empty seconds part gives an empty 秒[0], which is not padded.
                    string[] 秒 = 角度集合[2].Split(new char[] { '.' });
                    if (秒[0].Length > 2)
                    {
                        MessageBox.Show(角度串 + "：秒的位数超过两位！", "提示");
                    }
                    if (秒[0].Length == 1)
                    {
                        秒[0] = "0" + 秒[0];
                    }

                    if (秒.Length == 1) { 
                        角度串=角度集合[0]+"°"+角度集合[1]+秒[0];
                    }
                    else if (秒.Length == 2)
                    {
                        角度串 = 角度集合[0] + "°" + 角度集合[1] + 秒[0] + 秒[1];
                    }
                    else
                    {
                        // With more than one dot, the warning is shown and the input string is
                        // returned unchanged.
                        MessageBox.Show(角度串 + "：秒的格式不正确！", "提示");
                    }
                }
                else if (角度集合.Length == 2)
                {
                    if (角度集合[1].Length > 2)
                    {
                        MessageBox.Show(角度串 + "：分的位数超过两位！", "提示");
                    }
                    if (角度集合[1].Length == 1)
                    {
                        角度集合[1] = "0" + 角度集合[1];
                    }
                    // For example, "10:5" becomes "10°05".
                    角度串 = 角度集合[0] + "°" + 角度集合[1];
                }
                
            }
            else if (角度串.Contains("°"))
            {
                // Only strings that already contain ° go through sc.DMSStringToDpMS. Strings with
                // neither ":" nor ° are returned unchanged.
                角度串 = sc.DMSStringToDpMS(角度串).ToString();
            }
            return 角度串;
        }




        /// <summary>
        /// 大地坐标度_分秒单位
        /// </summary>
        /// <param name="大地坐标"></param>
        public static void 大地坐标度_分秒单位(string[,] 大地坐标, string 项目名称,string 精度1,string 精度2,string 当前文件夹)
        {
            string[,] 大地坐标新;
            // The work is done on a copy, so the caller's table is not modified.
            大地坐标新 = 复制二维数组<string>(大地坐标);


            // The first and last rows are skipped and passed through unconverted.
            for (int i = 1; i < 大地坐标新.GetLength(0)-1; i++)
            {
                大地坐标新[i, 1] = sc.DMSStringToDpMS(大地坐标新[i, 1]).ToString();

                大地坐标新[i, 2] = sc.DMSStringToDpMS(大地坐标新[i, 2]).ToString();

            }
            
            #region


            输出到文件(项目名称,精度1,精度2,大地坐标新,当前文件夹);
            #endregion

        }


        /// <summary>
        /// 大地坐标冒号分隔__用于全站仪的记录文件
        /// </summary>
        /// <param name="大地坐标"></param>
        public static void 大地坐标冒号分隔(string[,] 大地坐标, string 项目名称, string 精度1, string 精度2, string 当前文件夹)
        {
            string[,] 大地坐标新;
            大地坐标新 = 复制二维数组<string>(大地坐标);


            for (int i = 1; i < 大地坐标新.GetLength(0)-1 ; i++)
            {
                // For example, "30°15′20.5’" becomes "30:15:20.5".
                大地坐标新[i, 1] = 大地坐标新[i, 1].Replace("°", ":").Replace("′", ":").Replace("’", "");

                大地坐标新[i, 2] = 大地坐标新[i, 2].Replace("°", ":").Replace("′", ":").Replace("’", "");

            }

            输出到文件(项目名称,精度1,精度2,大地坐标新,当前文件夹);

        }

        /// <summary>
        /// 大地坐标弧度单位
        /// </summary>
        /// <param name="大地坐标"></param>
        public static void 大地坐标弧度单位(string[,] 大地坐标, string 项目名称, string 精度1, string 精度2, string 当前文件夹)
        {
            string[,] 大地坐标新;
            大地坐标新 = 复制二维数组<string>(大地坐标);
            for (int i = 1; i < 大地坐标新.GetLength(0)-1; i++)
            {
                // The DMS string is first turned into a value by DMSStringToDpMS, then converted
                // to radians.
                大地坐标新[i, 1] = Convert.ToString(sc.DpMSToRadin(sc.DMSStringToDpMS(大地坐标新[i, 1])));
                大地坐标新[i, 2] = Convert.ToString(sc.DpMSToRadin(sc.DMSStringToDpMS(大地坐标新[i, 2])));
            }
          
          
            输出到文件(项目名称,精度1,精度2,大地坐标新,当前文件夹);
        
        }

        /// <summary>
        /// 大地坐标度单位
        /// </summary>
        /// <param name="大地坐标"></param>
        public static void 大地坐标度单位(string[,] 大地坐标, string 项目名称, string 精度1, string 精度2, string 当前文件夹)
        {
            string[,] 大地坐标新;
            大地坐标新 = 复制二维数组<string>(大地坐标);
            for (int i = 1; i < 大地坐标新.GetLength(0)-1 ; i++)
            {
                // The value reaches degrees by way of radians, using the same first two steps as
                // the radian output with RadinToDegree added.
                大地坐标新[i, 1] = Convert.ToString(sc.RadinToDegree(sc.DpMSToRadin((sc.DMSStringToDpMS(大地坐标新[i, 1])))));
                大地坐标新[i, 2] = Convert.ToString(sc.RadinToDegree(sc.DpMSToRadin((sc.DMSStringToDpMS(大地坐标新[i, 2])))));
            }
            #region 大地坐标输出弧度单位表格

            输出到文件(项目名称,精度1,精度2,大地坐标新,当前文件夹);
            #endregion
        }



        /// <summary>
        /// //输出成果表到文档中
        /// </summary>
        public static void 输出到文件(string 项目名称, string 精度1, string 精度2, string[,] 坐标点 ,string 当前文件夹)
        {
            // The cast throws if 数组到表 returns something other than a DataTable.
            DataTable DT = (DataTable)数组到表(坐标点);

            //2.生成Excel达标报表
            保存计算结果(DT, 项目名称, 当前文件夹);

            // The same DataTable goes to both outputs. The two precision strings are used only by
            // the web-page output.
            坐标DataTable表变网页(DT, 项目名称, 当前文件夹, 精度1, 精度2);

        }
    }
}
