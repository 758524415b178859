/*
 * Converts angles between radians and two degree-minute-second forms. One form is a display string
 * such as 8°03′02.5"; the other is a packed decimal, where 8.3040 stands for 8°30′40". Every
 * radian-to-DMS path first calls a RadinToDMSString overload, then returns that string, reshapes
 * it by replacing characters, or splits it and reassembles it as a packed number. The reverse
 * paths take a packed decimal apart in three ways: by digit position and count, by fixed-width
 * substrings, or by scaling the fraction by 100 twice.
 */
using System;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 简单测量计算类
    /// </summary>
    public partial class SimpleSurveyCompute
    {
        #region  公共方法
        /// <summary>
        /// 弧度转度分秒,例如 8度3分期2,d位小数
        /// </summary>
        /// <param name="d">秒的小数位数</param>
        /// <returns></returns>
        public string RadinToDMSString(double radin, int d)
        {
            int a, b, c; 
            double S, DMS;
            string str; bool Yes, Yes1, Yes3;
            string strReturn;
            c = 0;
            // Work on the magnitude and keep the sign in c, so the floors below truncate toward
            // zero; a "-" is prefixed to the finished string.
            bool IsMinus = radin < 0;
            if (IsMinus)
            {
                radin = -radin;
                c = 1;
            }
            // Const.Teeny is added before the floors below, which would otherwise truncate any
            // degree value that falls just short of a whole number.
            DMS = RadinToDegree(radin) + Const.Teeny;
            a = Convert.ToInt32(Math.Floor(DMS));
            // b is the whole minutes, e.g. 8.51111° gives a=8 and b=floor(30.67)=30.
            b = Convert.ToInt32(Math.Floor((DMS - a) * 60));
            // Seconds are rounded to d places here, and a result such as 59.99995 rounded to 60 is
            // carried into the minutes (and on into the degrees).
            S = Math.Round(((DMS - a) * 60 - b) * 60, d);
            if (S >= 60) { S -= 60; b++; }
            if (b >= 60) { b -= 60; a++; }
            str = a.ToString() + "°";
            // Minutes and seconds under 10 get a leading zero so both fields keep two integer
            // digits, e.g. 8°03′02.5"; the packing methods below rely on this to place minutes and
            // seconds after the decimal point.
            Yes = b < 10;
            if (Yes) { str = str + "0" + b.ToString() + "′"; }
            else { str = str + b.ToString() + "′"; }
            Yes1 = S < 10;
            if (Yes1) { str = str + "0" + Convert.ToString(Math.Round(S, d)) + "\""; }
            else { str = str + Convert.ToString(Math.Round(S, d)) + "\""; }
            strReturn = str;
            Yes3 = c == 1;
            if (Yes3) { strReturn = "-" + strReturn; }
            return strReturn;
        }
        /// <summary>
        /// 弧度转度分秒,返回double型数值,保留到小数点后面第4位,例如8度30分40秒返回值是8.3040
        /// </summary>
        /// <param name="radin"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public double RadinToDpMS0000(double radin, int d)
        {
            string strDMS;
            strDMS = RadinToDMSString(radin, d);
            // Dropping the seconds' point and then turning ° into the only point packs the text as
            // D.MMSS…, e.g. 8°30′40.12" becomes 8.304012; a leading "-" carries into the parse.
            strDMS = strDMS.Replace(".", "");
            strDMS = strDMS.Replace("°", ".");
            strDMS = strDMS.Replace("′", "");
            strDMS = strDMS.Replace("\"", "");
            double rd = Convert.ToDouble(strDMS);
            return rd;

        }
        /// <summary>
        /// 弧度转度分秒,返回double型数值,保留到小数点后面第4位,例如8度30分40秒返回值是8.3040
        /// </summary>
        /// <param name="radin"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        ///
        public double RadinToDpMS(double radin, int d)
        {
           
            char[] charSeach = new char[] { '°', '′' };
            string DMS;  string[] s;string S2;double D; string S1;
            double rd;
            // Zero returns 0 directly without building a string.
            if (radin == 0) { rd = 0; }
            else { 
                DMS = RadinToDMSString(radin, d);
                // Splitting on ° and ′ leaves degrees, minutes and the marked seconds in s[0],
                // s[1] and s[2].
                s = Systemwww.String.RemoveWellNumber(DMS).Split(charSeach);
                S2 = s[2].Replace("\"", "");
                D = Convert.ToDouble(S2);
                // Seconds are rewritten with two integer digits and four decimals and the point
                // removed, so d above 4 is rounded to 4 places and smaller d is zero-padded, e.g.
                // "8" + "." + "30" + "401200" parses as 8.304012; a "-8" in s[0] keeps the sign.
                S1 = s[0] + "." + s[1] + D.ToString("00.0000").Replace(".", "");
                rd = Convert.ToDouble(S1);
               }
            return rd;
        }
        /// <summary>
        /// 弧度转度分秒,返回double型数值,保留到小数点后面第4位,例如8度30分40秒返回值是8.30404442138927
        /// </summary>
        /// <param name="radin"></param>
        /// <returns></returns>
        ///
        public double RadinToDpMS(double radin)
        {
            char[] charSeach = new char[] { '°', '′' };
            string DMS; string[] s; string S2; double D; string S1;
            double rd;
            if (radin == 0) { rd = 0; }
            else { 
                // Formats with the one-argument RadinToDMSString overload, strips ″ as its seconds
                // mark, and packs the seconds with fifteen decimals instead of four.
                DMS = RadinToDMSString(radin);
                s = Systemwww.String.RemoveWellNumber(DMS).Split(charSeach);
                S2 = s[2].Replace("″", "");
                D = Convert.ToDouble(S2);
                S1 = s[0] + "." + s[1] + D.ToString("00.000000000000000").Replace(".", "");
                rd = Convert.ToDouble(S1);
            }
            return rd;
        }
        /// <summary>
        /// 弧度转度分秒,例如 8度3分期2,d位小数
        /// </summary>
        /// <param name="d">秒的小数位数</param>
        /// <returns></returns>
        public string RadinToDpMSString(double radin, int d)
        {
            string strReturn;
            string DMS;
            // Zero yields the placeholder "--" instead of a packed string.
            if (radin == 0) { strReturn = "--"; }
            else
            {
                DMS = RadinToDMSString(radin, d);
                DMS = DMS.Replace(".", "");
                DMS = DMS.Replace("°", ".");
                DMS = DMS.Replace("′", "");
                DMS = DMS.Replace("\"", "");
                strReturn = DMS;
            }
            return strReturn;
        }
        /// <summary>
        /// 弧度转度分秒,例如 8度3分期2,d位小数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="DMS1"></param>
        /// <returns></returns>
        public string RadinToDMSString(double radin, int d, out string DMS1)
        {
            string DMS; bool Yes;
            string strReturn;
            DMS = RadinToDMSString(radin, d);
            // DMS1 is a variant for seconds that have a fractional part: the quote is dropped and
            // the point becomes "-", e.g. 8°30′40.12" gives 8°30′40-12; without a point DMS1
            // equals the returned string.
            Yes = DMS.IndexOf(".") >= 0;
            if (Yes)
            {
                DMS1 = DMS.Replace("\"", "");
                DMS1 = DMS1.Replace(".", "-");
            }
            else
            {
                DMS1 = DMS;
            }
            strReturn = DMS;
            return strReturn;
        }
        /// <summary>
        /// 度分秒换成弧度
        /// </summary>
        /// <param name="DpMS"></param>
        /// <returns></returns>
        public double DpMSToRadin(double DpMS)
        {
            int a, b, c;
            double d, e, f;
            double g;
            string s, s1, s2;
            int Lenght, Dot;
            bool Yes, Yes2;
            if (DpMS == 0)
            { g = 0; }
            else
            {
                Yes2 = DpMS < 0;
                c = 0;
                if (Yes2)
                {
                    DpMS = -DpMS;
                    c = 1;
                }
                // The packed value is printed with fifteen decimals and then parsed by position;
                // Dot is one past the point's index, so 0 means no point and 1 means nothing
                // before it, because "#" prints no integer digit for values under 1.
                s1 = Systemwww.String.RemoveWellNumber(DpMS.ToString("#.000000000000000"));
                Dot = s1.IndexOf(".") + 1;
                s2 = "";
                if (Dot == 0)
                {
                    s = s1;
                    Lenght = 0;
                }
                else
                {
                    Yes = Dot == 1;
                    if (Yes)
                    { s = "0"; }
                    else
                    { s = s1.Substring(0, Dot - 1); }
                    s2 = s1.Substring(Dot);
                    Lenght = Systemwww.String.Len(s2);
                }
                a = Systemwww.String.Val(s);
                b = 0;
                e = 0;
                d = 0;
                if (Lenght > 0)
                {
                    // Fraction digits are read as MM, then SS, then the remainder as fractional
                    // seconds; a single digit means tens of minutes (.3 is 30′) and three digits
                    // mean tens of seconds (.304 is 30′40″).
                    switch (Lenght)
                    {
                        case    1:
                        {
                            b = Systemwww.String.Val(s2.Substring(0, 1));
                            b = b * 10;
                            break;
                        }
                        case    2:
                        {
                            b = Systemwww.String.Val(s2.Substring(0, 2));
                            break;
                        }
                        case    3:
                        {
                            b = Systemwww.String.Val(s2.Substring(0, 2));
                            e = Convert.ToDouble(s2.Substring(2, 1));
                            e = e * 10;
                            break;
                        }
                        case    4:
                        {
                            b = Systemwww.String.Val(s2.Substring(0, 2));
                            e = Convert.ToDouble(s2.Substring(2, 2));
                            break;
                        }
                        default:
                        {
                            b = Systemwww.String.Val(s2.Substring(0, 2));
                            e = Convert.ToDouble(s2.Substring(2, 2));
                            d = Convert.ToDouble("0." + s2.Substring(4));
                            break;
                        }
                    }
                }
                // E.g. 8.304012 gives a=8, b=30, e=40, d=0.12, so f = 8 + 0.5 + 40.12/3600 ≈
                // 8.511144°.
                f = a + b / 60d + (e + d) / 3600d;
                g = f * Math.PI / 180;
                if (c == 1)
                {
                    // The sign is restored by parsing g's text with a leading minus.
                    g = double.Parse("-" + g.ToString());
                }
            }
            return g;
        }
        /// <summary>
        /// 度分秒换成弧度
        /// </summary>
        /// <param name="DpMS"></param>
        /// <returns></returns>
        public double DpMSToRadin2(double DpMS)
        {
            string a,b,c;
            double A, Ay,B;
            string s;
            string[] sArray;
            bool Yes;
            double r;
            // The fixed fifteen-decimal format yields enough fraction digits for the fixed
            // Substring positions below: minutes are the first two, and the other thirteen become
            // seconds with a point after two, e.g. 123.3212222 gives 32′ and 12.222″.
            s = Math.Abs(DpMS).ToString("0.000000000000000");
            sArray = s.Split(new char[] { '.' });
            a = sArray[0];
            A = Convert.ToDouble(a) * Math.PI / 180;
            Yes = sArray.Length == 1;
            if (Yes)
            { r = A; }
            else
            {
                b = sArray[1].Substring(0, 2);
                Ay = Convert.ToDouble(b) / 60 * Math.PI / 180;
                c = sArray[1].Substring(2);
                c = c.Insert(2, ".");
                B = Convert.ToDouble(c) / 3600 * Math.PI / 180;
                r = A + Ay + B;
            }
            return DpMS < 0 ? -r : r;
        }

        /// <summary>
        /// Converts a packed D.MMSS value to radians arithmetically rather than through strings.
        /// </summary>
        public double DpMSToRadin1(double dd)
        {
            bool Yes;
            double d, f;
            double g; int b,c;
            // Only values strictly above zero keep a positive sign; zero goes through the negation
            // below.
            Yes = dd > 0;
            dd = Math.Abs(dd);
            b = (int)Math.Floor(dd);
            dd = dd - b;
            // The 1E-9 nudge keeps a fraction such as .30, stored slightly low, from flooring to
            // 29 minutes.
            c = (int)Math.Floor(dd * 100 + 1E-9);
            dd = dd * 100 - c;
            d = dd * 100;
            dd = b * 3600 + c * 60 + d;
            // 206264.80624709628 is the number of arc seconds in one radian; e.g. 8.3040 gives
            // 8·3600 + 30·60 + 40 = 30640″, about 0.148546 rad.
            f = dd / 206264.80624709628;
            if (!Yes)
            {
                f = f * -1;
            }
            g = f;
            return g;
        }


        /// <summary>
        /// 度分秒数值转度分秒字符串,如123度23分12.22秒,DpMS=123.3212222222222222
        /// </summary>
        /// <param name="DpMS"></param>
        /// <returns></returns>
        public string DpMSToString(double DpMS,int d)
        {
            // The packed value is parsed to radians and then formatted, so 123.3212222 with d=2
            // comes back as about 123°32′12.22".
            string a = RadinToDMSString(DpMSToRadin(DpMS), d);
                return a;
        }
        #endregion
    }
}
