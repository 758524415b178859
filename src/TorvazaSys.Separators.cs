/*
 * Reads a whitespace-separated coordinate file and finds points that lie within given
 * plan-distance and height tolerances of an earlier point. It writes the kept points, the removed
 * points and the duplicate chains to three files next to the source file. The other static helpers
 * normalise text: they turn full-width characters into half-width ones, collapse space and tab
 * runs, drop CRLF pairs and map full-width punctuation to ASCII. Each text helper goes through
 * strElReplace. Further helpers read a file's first two bytes and show a numeric keypad dialog.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using  System.Text;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using System;
using System.Drawing;
using System.IO;
using Torvaza.TorvazaSurveyingAndMaping;

namespace Torvaza
{
    public partial class TorvazaSys
    {

        #region 去重复坐标点0

        /// <summary>
        /// Compares every point with every later point. A later point within both tolerances goes
        /// to the removed list. Returns the path of the de-duplicated file.
        /// </summary>
        public static string 去重复坐标点0(double 距离限差, double 高差限差, string 原坐标文件)
        {
            string[] t返回结果 = null;
            string s1, s2, s3;
            TorvazaSurveyingAndMaping.SimpleSurveyCompute ss;
            string[] 坐标行串数组 = null;
            TorvazaSurveyingAndMaping.Point pt坐标;
            List<TorvazaSurveyingAndMaping.Point> 全部坐标列表 = null;
            List<TorvazaSurveyingAndMaping.Point> 去除坐标列表 = null;
            string[] 坐标行串数组2 = null;
            int p坐标注记;
            double d1, d2, 距离;
            string s4ttt = null;
            IEnumerable<TorvazaSurveyingAndMaping.Point> difference = null;
            int i, j;

            t返回结果 = 绝对路径分项(原坐标文件);
            s1 = string.Concat(t返回结果[0], t返回结果[3], "_去重后.txt");
            s2 = string.Concat(t返回结果[0], t返回结果[3], "_去除的点.txt");
            s3 = string.Concat(t返回结果[0], t返回结果[3], "_重复点.txt");
            // The later writes append, so output files left from an earlier run are deleted first.
            File.Delete(s1);
            File.Delete(s2);
            File.Delete(s3);

            ss = new TorvazaSurveyingAndMaping.SimpleSurveyCompute();
            // Encoding.Default is the system ANSI code page on .NET Framework.
            坐标行串数组 = File.ReadAllLines(原坐标文件, Encoding.Default);

            全部坐标列表 = new List<TorvazaSurveyingAndMaping.Point>();
            去除坐标列表 = new List<TorvazaSurveyingAndMaping.Point>();
            p坐标注记 = 0;

            for (i = 0; i < 坐标行串数组.Length; i++)
            {
                if (坐标行串数组[i].Trim() == "")
                {
                    continue;
                }
                // A run of spaces counts as one separator; tabs are not separators here.
                坐标行串数组2 = 坐标行串数组[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                pt坐标 = new TorvazaSurveyingAndMaping.Point();
                // Counts non-blank lines only, so the third non-blank line "100.0 200.0 5.0" gets
                // the name "3".
                p坐标注记 += 1;

                if (坐标行串数组2.Length == 3)
                {
                    pt坐标.点名 = p坐标注记.ToString();
                    pt坐标.x = Convert.ToDouble(坐标行串数组2[0]);
                    pt坐标.y = Convert.ToDouble(坐标行串数组2[1]);
                    pt坐标.h = Convert.ToDouble(坐标行串数组2[2]);
                }
                else
                {
                    pt坐标.点名 = 坐标行串数组2[0];
                    pt坐标.x = Convert.ToDouble(坐标行串数组2[1]);
                    pt坐标.y = Convert.ToDouble(坐标行串数组2[2]);
                    pt坐标.h = Convert.ToDouble(坐标行串数组2[3]);
                }
                全部坐标列表.Add(pt坐标);
            }

            d1 = 0;
            File.Delete(s3);

            // The last point has no later partner, so the outer loop stops one short. d1 records
            // whether this pass found any match.
            for (i = 0; i < 全部坐标列表.Count - 1; i++)
            {
                d1 = 0;
                s4ttt = 全部坐标列表[i].点名;

                for (j = i + 1; j < 全部坐标列表.Count; j++)
                {
                    距离 = ss.TwoPointDistance(全部坐标列表[i].x, 全部坐标列表[i].y, 全部坐标列表[j].x, 全部坐标列表[j].y);
                    d2 = Math.Abs(全部坐标列表[i].h - 全部坐标列表[j].h);

                    // Both tests are strict, so a pair exactly at a tolerance is kept. With
                    // tolerances 0.01 and 0.05, a point B at distance 0.005 and height difference
                    // 0.02 from A is removed, and the chain reads "A->B". A removed point still
                    // starts its own pass: if A, B and C are all close, the output gets "A->B->C"
                    // and then "B->C".
                    if (距离 < 距离限差 && d2 < 高差限差)
                    {
                        s4ttt = string.Concat(s4ttt, "->", 全部坐标列表[j].点名);
                        d1 = 1;
                        去除坐标列表.Add(全部坐标列表[j]);
                    }
                }

                if (d1 == 1)
                {
                    // A new Point closes each group in the removed list. The writing loop below
                    // turns an entry with an empty name into a blank line.
                    去除坐标列表.Add(new TorvazaSurveyingAndMaping.Point());
                    File.AppendAllText(s3, s4ttt + "\r\n");
                }
            }

            // Except compares by Point's equality and yields distinct elements, so every point in
            // the removed list is left out of the kept set.
            difference = 全部坐标列表.Except(去除坐标列表);

            foreach (TorvazaSurveyingAndMaping.Point 保留点 in difference)
            {
                // Writes name,x,y,h separated by commas and ended with CRLF. Each call reopens the
                // file.
                File.AppendAllText(s1, 保留点.点名 + "," + 保留点.x.ToString() + "," + 保留点.y.ToString() + "," + 保留点.h.ToString() + "\r\n");
            }

            foreach (TorvazaSurveyingAndMaping.Point 去除点 in 去除坐标列表)
            {
                if (去除点.点名 == "")
                {
                    File.AppendAllText(s2, "\r\n");
                }
                else
                {
                    File.AppendAllText(s2, 去除点.点名 + "," + 去除点.x.ToString() + "," + 去除点.y.ToString() + "," + 去除点.h.ToString() + "\r\n");
                }
            }

            return s1;
        }


        #endregion
        #region 文件类型
        /// <summary>
        /// Joins the decimal values of the first two bytes without a separator, so bytes 77 and 90
        /// give "7790". If the file is shorter than two bytes, the unread positions stay 0.
        /// </summary>
        public static string 文件类型(string 文件名)
        {
            string FileFlag = null;
            FileStream fs = new System.IO.FileStream(文件名, FileMode.Open);
            byte[] bs = new Byte[2];
            fs.Read(bs, 0, 2);
            FileFlag = bs[0].ToString() + bs[1].ToString();
            fs.Close();
            return FileFlag;
        }

        #endregion

        #region 全角转半角

        /// <summary>
        /// Each char is taken as its two UTF-16 little-endian bytes. A high byte of 255 means the
        /// code is U+FF00 to U+FFFF. Adding 32 to the low byte and dropping the high byte maps
        /// full-width 'Ａ' (U+FF21, bytes 0x21 0xFF) to 0x41, 'A'. The ideographic space U+3000 is
        /// left unchanged.
        /// </summary>
        public static string 全角转半角(string str)
        {
            string 返回 = str;
            char[] chr = 返回.ToCharArray();
            string tStr = null;

            for (int i = 0; i < chr.Length; i++)
            {
                byte[] bit = Encoding.Unicode.GetBytes(chr[i].ToString());

                if (bit.Length == 2)
                {
                    if (bit[1] == 255)
                    {
                        bit = Encoding.Unicode.GetBytes(new char[] { (char)(bit[0] + 32) });

                        chr[i] = Encoding.Unicode.GetChars(bit)[0];

                    }
                }

            }

            tStr = new string(chr);
            return tStr;
        }
        #endregion

        #region 输入前置


        #region 数字小键盘
        /// <summary>
        /// Shows the keypad modally near the bottom-right of the primary screen's working area, 10
        /// pixels from the right and 50 from the bottom. After the dialog closes it returns the
        /// form's 数字串.
        /// </summary>
        public static string 数字小键盘()
        {

            frm数字小键盘 frm = null;
            string 返回 = null;

            frm = new frm数字小键盘();


            frm.Top = Screen.PrimaryScreen.WorkingArea.Top + Screen.PrimaryScreen.WorkingArea.Height - frm.Height - 50;
            frm.Left = Screen.PrimaryScreen.WorkingArea.Left + Screen.PrimaryScreen.WorkingArea.Width - frm.Width - 10;

            frm.ShowDialog();
            返回 = frm.数字串;

            return 返回;
        }

        #endregion 数字小键盘

        #endregion

        #region 连续分隔符变一个空格0
        public static string 连续分隔符变一个空格0(string 总串)
        {
            string 返回 = null;
            // Tabs become spaces before runs are collapsed, so "a\t\t b" ends as "a b". Removing
            // CRLF joins lines with no separator between them. Only a full-width comma followed by
            // a space becomes ",".
            总串 = strElReplace(总串, " \t", " ");
            总串 = strElReplace(总串,"\t" , " ");
            // strElReplace repeats until nothing is left to replace, so runs of spaces become one.
            总串 = strElReplace(总串, "  ", " ");
            总串 = strElReplace(总串, "\t " , " ");
            总串 = strElReplace(总串, myDglbhsys.去掉回车换行, "");
            总串 = strElReplace(总串, myDglbhsys.去掉回车换行, "");
            总串 = strElReplace(总串, "， ", ",");

            返回 = 总串;

            return 返回;
        }

        #endregion

        #region 连续半角空格制表符变一个空格
        /// <summary>
        /// Same collapsing as 连续分隔符变一个空格, but line breaks and commas are left untouched.
        /// </summary>
        public static string 连续半角空格制表符变一个空格(string 总串)
        {

            string 返回 = null;
            总串 = strElReplace(总串, " \t", " ");
            总串 = strElReplace(总串, "\t", " ");
            总串 = strElReplace(总串, "  ", " ");
            返回 = 总串;

            return 返回;
        }
        #endregion

        #region 全角逗号空格转半角
        public static string 全角逗号空格转半角(string 总串)
        {
            string 返回 = null;
            // A full-width comma without a following space is not changed. Curly quotes become
            // straight ASCII quotes.
            总串 = strElReplace(总串, "， " , ",");
            {
                总串 = strElReplace(总串, "（", "(");
                总串 = strElReplace(总串, "）", ")");
            }
            {
                总串 = strElReplace(总串, "‘", "'");
                总串 = strElReplace(总串, "’", "'");
            }
            {
                总串 = strElReplace(总串, "“", "\"");
                总串 = strElReplace(总串, "”", "\"");
            }
            返回 = 总串;
            return 返回;
        }

        #endregion

        #region 连续分隔符变一个空格

        /// <summary>
        /// Runs the same steps in the same order as 连续分隔符变一个空格0.
        /// </summary>
        public static string 连续分隔符变一个空格(string 总串)
        {
            string 返回 = null;
            总串 = strElReplace(总串, " \t", " ");
            总串 = strElReplace(总串, "\t", " ");
            总串 = strElReplace(总串, "  ", " ");
            总串 = strElReplace(总串, "\t ", " ");
            总串 = strElReplace(总串, myDglbhsys.去掉回车换行, "");
            总串 = strElReplace(总串, myDglbhsys.去掉回车换行, "");
            总串 = strElReplace(总串, "， ", ",");

            返回 = 总串;

            return 返回;

        }
        #endregion

        #region 反复替换
        /// <summary>
        /// 反复替换，直到串中再没有旧串。
        /// </summary>
        public static string strElReplace(string 总串, string 旧串, string 新串)
        {
            // One Replace pass can leave new matches. Three spaces first become two, then one.
            while (总串.Contains(旧串))
            {
                总串 = 总串.Replace(旧串, 新串);
            }
            return 总串;
        }
        #endregion

        #region 去掉重复的字符串项
        /// <summary>
        /// Splits on single spaces only, so a double space yields an empty item, which Distinct
        /// keeps once. Items are joined with commas in first-occurrence order, so "a b a" gives
        /// "a,b".
        /// </summary>
        public static string 去掉重复的字符串项(string myData)
        {

            string[] 分离串组 = null;

            string 结果 = null;


            分离串组 = myData.Split(new char[] { ' ' });
            结果 = string.Join(",", 分离串组.Distinct());

            return 结果;

        }
        #endregion

    }

    /// <summary>
    /// 系统用的常用串。
    /// </summary>
    public static class myDglbhsys
    {
        /// <summary>
        /// 回车换行（要去掉的行分隔）。
        /// </summary>
        public const string 去掉回车换行 = "\r\n";
    }

}
