/*
 * Static helpers on the partial TorvazaSys class that normalise separators in text, start an
 * executable, build a timestamp string, flatten arrays, test parity and numeric text, make random
 * digit strings, pick a client IP from the current ASP.NET request, count text width, and split or
 * strip text by pattern. No state is shared. The only calls between them are 净化Html文件 using
 * 取两字串间的串 to find the spans it deletes from a file, and 测试正则分裂字符串 calling 正则分裂字符串.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Diagnostics;



namespace Torvaza
{
    public partial class TorvazaSys
    {
        /// <summary>
        /// 处理逗号分隔符(总串)
        /// </summary>
        public static string 处理逗号分隔符(string 总串)
        {
            bool B_还有吗;
            string 返回串;

            // Fullwidth question marks become the temporary marker '|' and fullwidth commas become
            // ','; a null 总串 throws here.
            总串 = 总串.Replace("？", "|").Replace("，", ","); // <==没办法，有的机子没法输入英文逗号。
            // Fullwidth semicolons and CRLF become commas, while ASCII '?' and ';' below become
            // the '|' marker.
            总串 = Regex.Replace(总串, "；", ",");
            总串 = Regex.Replace(总串, "\r\n", ",");
            总串 = 总串.Replace("?", "|").Replace(";", "|");

            // Replace makes one non-overlapping pass, so ',,,,' only shrinks to ',,' and then ','.
            B_还有吗 = 总串.Contains(",,");
            while (B_还有吗)
            {
                // 还会出现两个半角逗号放一块,所以要用while来逐步减少。
                总串 = 总串.Replace(",,", ",");
                B_还有吗 = 总串.Contains(",,");
            }

            // A comma between two markers collapses into one: 'a?,?b' becomes 'a|,|b', then 'a|b',
            // and after the next line 'a,b'.
            总串 = 总串.Replace("|,|", "|");
            总串 = 总串.Replace("|", ",");

            返回串 = 总串;
            return 返回串;
        }

        public static void 执行EXE1(string exe文件路径)
        {
            // The process is started but not waited on, and the returned Process is dropped.
            ProcessStartInfo startInfo = new ProcessStartInfo(exe文件路径);
            Process p = Process.Start(startInfo);
        }


        public static string 当前年月日时分秒串()
        {
            string date1 = string.Empty;
            DateTime date = System.DateTime.Now;
            // Two-digit year, then month, day, hour, minute and second without zero padding, so
            // the result is 7 to 12 characters long.
            string sDate = date.Year.ToString().Substring(2, 2) +
                date.Month.ToString() +
                date.Day.ToString() +
                date.Hour.ToString() +
                date.Minute.ToString() +
                date.Second.ToString();
            date1 = sDate;
            return date1;
        }

        //------------------------------------------------

        public static List<double> Arr1ToList(double[] dd)
        {
            // Elements are stored as absolute values, so {-1.5, 2} gives [1.5, 2].
            List<double> resu1 = new List<double>();

            foreach (double d in dd)
            {
                resu1.Add(Math.Abs(d));
            }

            return resu1;
        }

        public static List<double> Arr2ToList0(double[,] dd)
        {
            List<double> resu1 = new List<double>();
            int vmax = dd.GetUpperBound(0);
            int cmax = dd.GetUpperBound(1);

            // Bounds come from GetLowerBound/GetUpperBound, so arrays not starting at zero work
            // too; reading is row by row, {{-1,2},{3,-4}} giving [1,2,3,4].
            for (int v = dd.GetLowerBound(0); v <= vmax; v++)
                for (int c = dd.GetLowerBound(1); c <= cmax; c++)
                {
                    resu1.Add(Math.Abs(dd[v, c]));
                }

            return resu1;
        }

        // 判断一个数为奇数，还是偶数，要求不用除法：
        //偶数用2进制表示的时候最后一位一定是0
        // 奇数用2进制表示的时候最后一位一定是1
        // 用与运算，结果为1，是奇数，结果为0，是偶数。======  
        public static bool 是奇数(int n)
        {
            // In two's complement a negative odd number also has the low bit set, so -3 gives true
            // and 0 gives false.
            bool b = ((n & 0x1) == 1); //"&"是与运算

            return b;
        }


        public static double[] 二维数组转一维(double[,] a)
        {
            int rowCount = a.GetLength(0);
            int colCount = a.GetLength(1);

            // Copies row by row without changing sign, {{1,2,3},{4,5,6}} giving {1,2,3,4,5,6};
            // indexing from 0 expects zero-based dimensions.
            double[] b = new double[rowCount * colCount];
            int index = 0;

            for (int i = 0; i < rowCount; i++)
                for (int j = 0; j < colCount; j++)
                    b[index++] = a[i, j];

            return b;

        }


        /// <summary>
        /// 测试一个字符串是否为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumberic(string str)
        {
            double ss;

            // NumberStyles.Float accepts surrounding white space, a sign, a decimal point and an
            // exponent but no thousands separators, so ' -1.5e3 ' passes and '1,000' fails; null
            // returns false.
            bool b = double.TryParse(str, NumberStyles.Float, new CultureInfo("zh-CN"), out ss);

            return b;

        }


        /// 生成随机数字符串
        /// <param name="length">目标字符串的长度</param>
        /// <returns>目标字符串</returns>
        public static string randomnumber(int length)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                Guid guid = System.Guid.NewGuid();
                // Each digit gets a new Random seeded from a fresh Guid's hash instead of the
                // default seed; Next(0, 10) yields 0 to 9, leading zeros included, and a length of
                // 0 or less gives an empty string.
                Random random = new Random(guid.GetHashCode());
                sb.Append(random.Next(0, 10));
            }
            return sb.ToString();
        }





        //--------------------------------------------------

        //
        //用来得到网上所使用的
        //代理服务器IP地址，如果没有代理服务器，
        //返回真实的客户端IP地址
        //
        public static string GetWebClientIp()
        {
            string userIP = "";

            try
            {
                // Outside an ASP.NET request there is no HttpContext, so an empty string is
                // returned.
                if (HttpContext.Current == null)
                    return "";
                if (HttpContext.Current.Request == null)
                    return "";
                if (HttpContext.Current.Request.ServerVariables == null)
                    return "";

                string CustomerIP = "";

                // Tried in order: the Cdn-Src-Ip header, X-Forwarded-For, REMOTE_ADDR, then
                // UserHostAddress; a value is returned as it stands, so a forwarded list of
                // several addresses is not split.
                CustomerIP = HttpContext.Current.Request.Headers["Cdn-Src-Ip"];

                if (!String.IsNullOrEmpty(CustomerIP))
                {
                    return CustomerIP;
                }

                //
                //如果客户端使用了代理服务器，
                //则利用HTTP_X_FORWARDED_FOR
                //找到客户端IP地址
                //
                CustomerIP = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

                if (!String.IsNullOrEmpty(CustomerIP))
                {
                    return CustomerIP;
                }

                if (HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null)
                {
                    // X-Forwarded-For was already null or empty here, so null falls to REMOTE_ADDR
                    // while an empty string goes on to the UserHostAddress check.
                    CustomerIP = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                    if (CustomerIP == null)
                    {
                        CustomerIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                    }
                }
                else
                {
                    CustomerIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }

                if (string.Compare(CustomerIP, "unknown", true) == 0 || String.IsNullOrEmpty(CustomerIP))
                {
                    return HttpContext.Current.Request.UserHostAddress;
                }

                return CustomerIP;
            }
            catch
            {
            }

            // Reached only after the empty catch swallows an exception.
            return userIP;
        }


        #region 适配代码
        public static int 得到字符串字节数(string str)
        {
            if (str == string.Empty)
            {
                return 0;
            }

            int byteCounts = 0;

            System.Text.ASCIIEncoding AE = new System.Text.ASCIIEncoding();

            // ASCIIEncoding writes byte 63 for each non-ASCII character, so those count 2 and
            // others 1: 'ab中' gives 97, 98, 63 and a count of 4; a literal '?' also counts 2, and
            // null throws in GetBytes.
            byte[] ss = AE.GetBytes(str);
            int i = 0;
            while (i <= ss.Length - 1)
            {
                var isQ = ss[i] == 63;//是问号 - 中文

                if (isQ)
                {
                    byteCounts = byteCounts + 1;
                }

                byteCounts = byteCounts + 1;
                i = i + 1;
            }

            return byteCounts;

        }



        #endregion



        public static string[] 正则分裂字符串(string 字符串, string 模式串)
        {
            // 模式串 is an unescaped regular expression, so '.' or '|' keep their regex meaning.
            string[] opArr = Regex.Split(字符串, 模式串);

            return opArr;
        }

        public static string 净化Html文件(string 开始串, string 结束串, string 文件名)
        {
            // The same Encoding.Default is used to write the file back.
            string 文件内容1 = File.ReadAllText(文件名, Encoding.Default);
            var mm = 取两字串间的串(开始串, 结束串, 文件内容1);
            foreach (Match m in mm)
            {
                // A match's Value includes both markers, and Replace removes every copy of it, so
                // repeated identical spans all go at once.
                文件内容1 = 文件内容1.Replace(m.Value, "");
            }

            // A start+end pair still present after the removals, such as one formed by the joined
            // text, is taken out too.
            文件内容1 = 文件内容1.Replace(开始串 + 结束串, "");
            // The file is deleted and recreated with the cleaned text; the path passed in is
            // returned.
            File.Delete(文件名);
            File.WriteAllText(文件名, 文件内容1, Encoding.Default);

            return 文件名;
        }

        public static System.Text.RegularExpressions.MatchCollection 取两字串间的串(string 开始串, string 结束串, string 大量文本)
        {
            // The start and end strings are matched as plain text (净化Html文件 also removes them
            // with a plain Replace). The lazy ".*?" without Singleline never matches across a
            // line break.
            string p = @"" + Regex.Escape(开始串) + "" + "(?<ss>.*?)" + Regex.Escape(结束串) + "";
            // Matches run left to right without overlap; with start '[' and end ']', 'x[1]y[2]'
            // gives '[1]' and '[2]', with group ss holding '1' and '2'.
            System.Text.RegularExpressions.MatchCollection mm =
                System.Text.RegularExpressions.Regex.Matches(大量文本, p);

            return mm;
        }

        private static void
            测试正则分裂字符串()
        {
            string sl = "width=YY72";
            string uyt = @"width=";

            // Splitting 'width=YY72' on 'width=' gives an empty string and 'YY72'; the result is
            // discarded.
            Torvaza.TorvazaSys.正则分裂字符串(sl, uyt);
        }

    }
}
