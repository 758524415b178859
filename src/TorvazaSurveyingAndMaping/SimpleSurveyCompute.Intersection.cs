/*
 * Surveying routines that locate an unknown point P from known control points, plus conversions
 * between angle formats. The three intersection methods each have a coordinate form and a Point
 * form. Two distances give P by intersecting circles (两边交会2). Two observed angles at P give it
 * through two circles through B (Pxy). Three distances give it by a 2×2 linear solve (三边交会计算),
 * which 三边交会 calls after ordering B and C by side. The string helpers parse degree/minute/second
 * or hour/minute text into decimal degrees and format radians back as D°MM′S″.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class SimpleSurveyCompute
    {
        /// <summary>
        /// 两边交会2
        /// </summary>
        /// <param name="xb">B的X坐标</param>
        /// <param name="yb">B的Y坐标</param>
        /// <param name="xa">A的X坐标</param>
        /// <param name="ya">A的Y坐标</param>
        /// <param name="l">BP的距离</param>
        /// <param name="r">AP的距离</param>
        /// <param name="xp">算出来要的P的X坐标</param>
        /// <param name="yp">算出来要的P的Y坐标</param>
        public void 两边交会2(double xb, double yb, double xa, double ya, //已知A（xa，ya），B（xb，yb），求P（xp，yp）
            double l, double r, out double xp, out double yp)
        {
            SimpleSurveyCompute c;
            double ab, azimuth, cosA, d, sinA;
            bool bo;
            c = new SimpleSurveyCompute();
            ab = c.TwoPointDistance(xa, ya, xb, yb);
            azimuth = c.AzimuthAngle(xa, ya, xb, yb);
            // By the law of cosines, cosA is the distance from the second point along the
            // baseline, and d is the squared perpendicular offset. For example, with a baseline of
            // 10, r=6 and l=8, cosA=3.6, d=23.04 and sinA=4.8. A zero baseline divides by zero.
            cosA = (r * r + ab * ab - l * l) / (2.0 * ab);
            d = r * r - cosA * cosA;
            // When the two distances cannot meet (d<0), P falls back to the apex of an equilateral
            // triangle on the baseline: half the baseline along it and ab·√3/2 across.
            bo = d < 0.0;
            if (bo)
            {
                cosA = 0.5 * ab;
                d = ab * ab - cosA * cosA;
            }
            sinA = Math.Sqrt(d);
            // Rotates the local offsets (along, across) by the azimuth into map coordinates,
            // starting from (xa, ya).
            xp = xa + cosA * Math.Cos(azimuth) - sinA * Math.Sin(azimuth);
            yp = ya + cosA * Math.Sin(azimuth) + sinA * Math.Cos(azimuth);
        }
        /// <summary>
        /// Passes a into the first pair (xb, yb) and b into the second (xa, ya), so the offset is
        /// measured from b. r is then P's distance from b and l its distance from a.
        /// </summary>
        public Point 两边交会2(Point a, Point b, double l, double r)
        {
            Point p;
            p = new Point();
            this.两边交会2(a.x, a.y, b.x, b.y, l, r, out p.x, out p.y);
            return p;
        }

        /// <summary>
        /// 旁点极坐标网预备2,配合方法Pxy
        /// </summary>
        /// <param name="Mx">M控制点X</param>
        /// <param name="My">m控制点Y</param>
        /// <param name="Nx">N控制点X</param>
        /// <param name="Ny">N控制点Y</param>
        /// <param name="ab">AB角度，单位度</param>
        /// <param name="Mxy">出参，y+N，x+M</param>
        /// <param name="Mx2y2">出参，My*(Mxy+My)+Mx*(Nxy+Mx)</param>
        /// <param name="Nxy">出参，-x-N，y+M</param>
        private void 控制点计算y_N_x_M(double Mx, double My, double Nx, double Ny, double ab, out double Nxy, out double Mxy, out double Mx2y2)
        {
            // The angle is converted with DpMSToRadin, so an angle of 0 or 180 makes the tangent
            // zero and the results infinite. The outs are filled in signature order: Nxy, then
            // Mxy, then Mx2y2.
            Mxy = -My - Ny + (Mx - Nx) / Math.Tan(DpMSToRadin(ab));
            Nxy = -Mx - Nx - (My - Ny) / Math.Tan(DpMSToRadin(ab));
            Mx2y2 = My * (Mxy + My) + Mx * (Nxy + Mx);
        }

        /// <summary>
        /// P点极坐标计算
        /// </summary>
        /// <param name="Px">出参，P的X坐标</param>
        /// <param name="Py">出参，P的Y坐标</param>
        /// <param name="ax">已知点A的X坐标</param>
        /// <param name="ay">已知点A的Y坐标</param>
        /// <param name="m">A、B之间的角度，单位度分秒</param>
        /// <param name="bx">已知点B的X坐标</param>
        /// <param name="by">已知点B的Y坐标</param>
        /// <param name="n">B、C之间的角度，单位度分秒</param>
        /// <param name="cx">已知点C的X坐标</param>
        /// <param name="cy">已知点C的Y坐标</param>
        public void Pxy(double ax, double ay, double m,
            double bx, double by, double n,
            double cx, double cy, out double Px, out double Py)
        {
            double Ba;
            double Mxy, Nxy;
            double n2, m2, s2, num, num3;
            // Both calls share point B. By out position, Ba and n2 get the first output, Mxy and
            // m2 the second, and the local Nxy and s2 the third (Mx2y2).
            this.控制点计算y_N_x_M(bx, by, cx, cy, n, out Ba, out Mxy, out Nxy);
            this.控制点计算y_N_x_M(ax, ay, bx, by, m, out n2, out m2, out s2);
            // num is the squared difference of the two coefficient pairs. If both calls give the
            // same pairs it is zero, and the division by num fails to a non-finite result.
            num = (n2 - Ba) * (n2 - Ba) + (m2 - Mxy) * (m2 - Mxy);
            num3 = (n2 * n2 - n2 * Ba + m2 * m2 - m2 * Mxy + 2.0 * (s2 - Nxy)) / num;
            // P is built from the second call's coefficients, moved by num3 toward the first
            // call's, minus B's coordinates.
            Py = -m2 - num3 * (Mxy - m2) - by;
            Px = -n2 - num3 * (Ba - n2) - bx;
        }
        public Point Pxy(Point a, double m, Point b, double n, Point c)
        {
            Point p;
            p = new Point();
            this.Pxy(a.x, a.y, m, b.x, b.y, n, c.x, c.y, out p.x, out p.y);
            return p;
        }
        public Point Pxy(Point a, double af, Point b, double bf, Point c, double cf)
        {
            double n, m;
            // The angle at each step is the difference between successive direction readings,
            // taken in radians and converted back to DpMS form with 4 decimals, because the other
            // overload expects that form. Negative differences are not wrapped.
            m = DpMSToRadin(bf) - DpMSToRadin(af);
            n = DpMSToRadin(cf) - DpMSToRadin(bf);
            m = RadinToDpMS(m, 4);
            n = RadinToDpMS(n, 4);
            return this.Pxy(a, m, b, n, c);
        }

        /// <summary>
        /// 三边交会计算内业计算
        /// </summary>
        public void 三边交会例子()
        {
            Point a, b, c;
            double sPA, sPB, sPC, 最大角;
            bool b1;
            a = new Point(7205.660, 2638.895);
            b = new Point(8131.747, 2453.212);
            c = new Point(8447.862, 3126.907);
            sPA = 1991.5065;
            sPB = 1429.2569;
            sPC = 1092.3112; //AP=1991.5065 BP=1429.2569 CP=1092.3112
            最大角 = this.三角形最大角(a, b, c);
            // The intersection is run only when the triangle's largest angle is at most 175.
            b1 = 最大角 > 175;
            if (!b1)
            {
                // sPC goes to the parameter that 三边交会 pairs with B, and sPB to the one paired with
                // C.
                Point point = this.三边交会(a, b, c, sPA, sPC, sPB);
            }
        }
        public Point 三边交会(Point A, Point B, Point C, double sPA, double sPB, double sPC)
        {
            Point p;
            double s;
            // The sign tells which side of the directed line A→B point C lies on. When it is
            // negative, B and C are swapped together with their distances so the solver gets one
            // fixed orientation. Collinear points give null.
            s = P点在P1到P2有向直线的那一侧(A, B, C);
            if (s > 0)
            {
                p = this.三边交会计算(A, B, C, sPA, sPB, sPC);
            }
            else if (s < 0)
            {
                p = this.三边交会计算(A, C, B, sPA, sPC, sPB);
            }
            else
            {
                p = null;
            }
            return p;
        }
        public static double P点在P1到P2有向直线的那一侧(Point p1, Point p2, Point p3)
        {
            double a, b, c, value;
            // The value is the cross product (p2−p1)×(p3−p1), twice the signed triangle area. For
            // p1=(0,0), p2=(1,0), p3=(0,1) it is 1; it is 0 when the points are collinear.
            a = p2.x - p1.x;
            b = p1.y - p2.y;
            c = p2.y * p1.x - p1.y * p2.x;
            value = a * p3.y + b * p3.x + c;
            return value;
        }

        /// <summary>
        /// 三边交会计算
        /// </summary>
        /// <param name="Pa">已知点A的坐标</param>
        /// <param name="Pb">已知点B的坐标</param>
        /// <param name="Pc">已知点C的坐标</param>
        /// <param name="sap">待求点P到A点的距离</param>
        /// <param name="sbp">待求点P到B点的距离</param>
        /// <param name="scp">待求点P到C点的距离</param>
        public Point 三边交会计算(Point Pa, Point Pb, Point Pc,
            double sap, double sbp, double scp)
        {
            double[] 返回值;
            Point xyTmp;
            返回值 = this.三边交会计算(Pa.x, Pa.y, Pb.x, Pb.y, Pc.x, Pc.y, sap, sbp, scp);
            xyTmp = new Point();
            xyTmp.x = 返回值[0];
            xyTmp.y = 返回值[1];
            return xyTmp;
        }
        public double[] 三边交会计算(double Xa, double Ya, double Xb, double Yb, double Xc, double Yc,
            double sap, double sbp, double scp)
        {
            double sAB, sBC, xStoC, yStoC, cosAB, sinAB, cosBC, tmp1, tmp2, tmp3;
            double 第一个P点的X, 第一个P点的Y;
            double[] 返回值 = null;
            sAB = this.TwoPointDistance(Xa, Ya, Xb, Yb);
            // By the law of cosines, cosAB equals the dot product (P−A)·(B−A). cosBC equals
            // (P−A)·(C−A), since sBC is the A–C distance.
            cosAB = (sap * sap + sAB * sAB - sbp * sbp) / 2.0;
            sBC = this.TwoPointDistance(Xa, Ya, Xc, Yc);
            cosBC = (sap * sap + sBC * sBC - scp * scp) / 2.0;
            sinAB = Yb - Ya;
            tmp1 = Xb - Xa;
            xStoC = Xc - Xa;
            yStoC = Yc - Ya;
            // Solves by Cramer's rule dx·(Xb−Xa)+dy·(Yb−Ya)=cosAB and dx·(Xc−Xa)+dy·(Yc−Ya)=cosBC.
            // Example: A=(0,0), B=(10,0), C=(0,10), sap=5, sbp=√65, scp=√45 gives cosAB=30,
            // cosBC=40, a determinant of 100 and P=(3,4). Collinear A, B, C make the determinant
            // zero.
            tmp2 = (tmp1 * cosBC - xStoC * cosAB) / (tmp1 * yStoC - xStoC * sinAB);
            tmp3 = (cosAB * yStoC - sinAB * cosBC) / (tmp1 * yStoC - xStoC * sinAB);
            第一个P点的X = Xa + tmp3;
            第一个P点的Y = Ya + tmp2;
            返回值 = new double[] { 第一个P点的X, 第一个P点的Y };
            return 返回值;
        }

        /// <summary>
        /// 角时转换为角度
        /// </summary>
        /// <param name="ss">角时字符串，形如nn°nn′nn.nn″</param>
        /// <returns>角度</returns>
        public double 角时转角度(string ss)
        {
            double function;
            if (ss.IndexOf("°") == -1)
            {
                MessageBox.Show("角时格式不正确");
                // The conversion still runs after the message (h, m and s are read as marks too);
                // text that is no number throws FormatException.
                function = ConvertHMSTo度(ss);
            }
            else if ((ss.IndexOf("′") == -1) && (ss.IndexOf("″") == -1))
            {
                // With only a degree mark, the text must be a whole number of hours: "2°" gives
                // 30. A decimal such as "2.5°" throws FormatException.
                function = Convert.ToInt32(ss.Replace("°", "")) * 15;
            }
            else if (!(ss.IndexOf("′") == -1) && (ss.IndexOf("″") == -1))
            {
                // Both remaining branches multiply the parsed value by 15, so "1°30′" gives 22.5.
                function = ConvertHMSTo度(ss);
            }
            else
            {
                function = ConvertHMSTo度(ss);
            }
            return function;
        }

        /// <summary>
        /// 时分转为角度
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private static double 时分转角度(object a)
        {
            char[] 时分号;
            string[] 时分;
            int 时, 分, 分的角分, 时的度数, 分的整度, 度数, 余下角分;
            string s;
            double 十进制度;
            时分号 = new char[] { 'h', 'm' };
            // Needs at least hour and minute parts, or indexing throws. A trailing seconds part
            // such as "5s" is ignored.
            时分 = a.ToString().Split(时分号, StringSplitOptions.RemoveEmptyEntries);
            时 = Convert.ToInt32(时分[0]);
            分 = Convert.ToInt32(时分[1]);
            // Hours become degrees and minutes become arc minutes at 15 each, with whole degrees
            // carried. "2h10m" gives 30° plus 150′, which is 32° 30′, then "32h30" parses as 32.5.
            时的度数 = 时 * 15;
            分的角分 = 分 * 15;
            分的整度 = 分的角分 / 60;
            余下角分 = 分的角分 - 分的整度 * 60;
            度数 = 时的度数 + 分的整度;
            s = 度数.ToString() + "h" + 余下角分.ToString();
            十进制度 = ConvertToDegree(s);
            return 十进制度;
        }

        /// <summary>
        /// 度分秒字符串转为十进制度，度号可为°或h，分号可为′或m，秒号可为″或s，如32h30为32.5度
        /// </summary>
        /// <param name="s">度分秒字符串，形如nn°nn′或nnhnn</param>
        /// <returns>十进制度</returns>
        public static double ConvertToDegree(string s)
        {
            // The sign is stripped before splitting and applied again at the end, because a minus
            // would otherwise stay only on the first part.
            string[] parts = s.Trim().TrimStart('-').Split(new char[] { '°', 'h', '′', 'm', '″', 's' }, StringSplitOptions.RemoveEmptyEntries);
            double degree = 0;
            for (int i = 0; i < parts.Length && i < 3; i++)
            {
                degree = degree + Convert.ToDouble(parts[i]) / Math.Pow(60, i);
            }
            return s.Trim().StartsWith("-") ? -degree : degree;
        }

        /// <summary>
        /// 角时字符串转为角度，一小时为15度
        /// </summary>
        /// <param name="ss">角时字符串，形如nn°nn′nn.nn″</param>
        /// <returns>角度</returns>
        public double ConvertHMSTo度(string ss)
        {
            return ConvertToDegree(ss) * 15;
        }

        /// <summary>
        /// 将一个弧度数转换为度、分、秒的字符串格式表示。
        /// </summary>
        /// <param name="radin">实数，弧度数。</param>
        /// <returns>将radin转换成度、分、秒格式的字符串表示。</returns>
        public string RadinToDMSString(double radin)
        {
            string funStr;
            int intDMS, intMin, intSign;
            double dblRadToD, dblSec;
            intSign = 0;
            if (radin < 0)
            {
                radin = -radin;
                intSign = 1;
            }
            // Const.Teeny is added before flooring so a value that lands just below a whole unit
            // is not cut down to the smaller unit.
            dblRadToD = RadinToDegree(radin) + Const.Teeny;
            intDMS = (int)Math.Floor(dblRadToD);
            intMin = (int)Math.Floor((dblRadToD - intDMS) * 60);
            dblSec = Math.Round(((dblRadToD - intDMS) * 60 - intMin) * 60);
            // Example: 10.99999° gives 59′ and 59.964″, rounded to 60″. The carries then give 60′
            // and then 11°, so the text is "11°00′0″".
            if (dblSec >= 60) { dblSec -= 60; intMin++; }
            if (intMin >= 60) { intMin -= 60; intDMS++; }
            // Degrees and seconds are not zero-padded; only the minutes are.
            funStr = intDMS.ToString() + "°";
            if (intMin < 10)
            {
                funStr = funStr + "0" + intMin.ToString() + "′";
            }
            else
            {
                funStr = funStr + intMin.ToString() + "′";
            }
            // Seconds are rounded to whole units above, with 60″ carried into the minutes.
            funStr = funStr + dblSec.ToString("0.") + "″";
            if (intSign == 1)
            {
                funStr = "-" + funStr;
            }
            return funStr;
        }
    }
}
