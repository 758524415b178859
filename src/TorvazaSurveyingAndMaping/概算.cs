/*
 * Computes preliminary geodetic reductions for survey observations: eccentric-station centring,
 * deflection of the vertical, reducing ground or slope distances to the ellipsoid geodesic and
 * then to the Gauss plane, plane direction reductions, and triangle checks. Each instance picks
 * its ellipsoid from the static coordinate-system string when it is built, so that string has to
 * hold the intended system before construction. Methods that start from plane coordinates get
 * latitude, convergence or geodetic azimuth from GeodeticSurvey, using the shared 坐标系串 and
 * Ey含500km. 三差总改正 chains these helpers and sums three direction corrections. Angles are in radians
 * unless a method converts its own input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace Torvaza.TorvazaSurveyingAndMaping
{
    public class 概算
    {
        /// <summary>
        /// Supplies ellipsoid selection and the plane-to-geodetic conversions used by GetB, GetR,
        /// 求纬度B and 求子午线收敛角.
        /// </summary>
        GeodeticSurvey GeodeticSurvey类 = new GeodeticSurvey();
        /// <summary>
        /// Supplies the semi-axes, eccentricity terms and curvature radii (RA, R, M, N) that every
        /// reduction below reads; it is fixed when the object is constructed.
        /// </summary>
        private 椭球 ClsEllip;
        private SimpleSurveyCompute SimpleSurveyCompute类;///计算工具类

        public static double g自定义a;
        public static double g自定义b;
        /// <summary>
        /// Static, so a value written through any instance changes later GetB, GetR, 求纬度B and
        /// azimuth calls on every instance, but not an ellipsoid already chosen in another
        /// instance's constructor.
        /// </summary>
        public static string 坐标系串;
        public static bool Ey含500km;
        #region 控件变量

        public string 本点名称;
        public string 偏心角量至方向名;
        public double 设站e;
        public double 设站q;
        public double 瞄点e;
        public double 瞄点q;
        public double ee;
        public double nn;
        public double Btw;
        public double Ltw;
        public double Atw12;
        public double dh;
        public double v;
        public double h;
        /// <summary>
        /// Both constructors set this to an empty list.
        /// </summary>
        public List<double[]> xyh ;
        public double B;
        public double L;
        /// <summary>
        /// Overwritten by each GetR call.
        /// </summary>
        public double r;

       
        public double 归心改正值;
        public double 三差改正值;
        public double 方向改正值;

        #endregion
        /// <summary>
        /// Reads the static 坐标系串 as it currently stands, so it must be set beforehand (for example
        /// through the other constructor) to select a particular ellipsoid.
        /// </summary>
        public 概算()
        {
            xyh = new List<double[]>();
            ClsEllip = GeodeticSurvey类.选择椭球(坐标系串);
            SimpleSurveyCompute类 = new SimpleSurveyCompute();
        }
        /// <summary>
        /// Writes the two static settings before choosing the ellipsoid, which also changes them
        /// for every other instance.
        /// </summary>
        public 概算(string 坐标系串1, bool Ey含500km1)
        {
            
        
            坐标系串 = 坐标系串1;
            Ey含500km = Ey含500km1;
           GeodeticSurvey类 = new GeodeticSurvey();
            xyh = new List<double[]>();
            ClsEllip = new 椭球();
            ClsEllip = GeodeticSurvey类.选择椭球(坐标系串);

            SimpleSurveyCompute类 = new SimpleSurveyCompute();
        }
        /// <summary>
        /// 概算高程
        /// </summary>
        public double H
        {
            // Sums the three height parts each time it is read; h = 100, dh = 2.5 and v = 0.03
            // give 102.53.
            get{  return  h + dh + v;}
            
        }
       /// <summary>
       /// 方向归心改正
       /// </summary>
        public double 方向归心改正(double D, double L12, double 设站e, double 设站q, double L21, double 瞄点e, double 瞄点q)
        {
            double 设站归心改正数, 瞄点归心改正数, 归心改正数;
            设站归心改正数 = 0;//不偏心时i=0
            #region 问题1
            if (设站e > 0)//偏心
            {
                设站归心改正数 = 归心改正(L12, 设站e, 设站q, D);
            }
            瞄点归心改正数 = 0;//不偏心时瞄点归心改正数i=0
            if (瞄点e > 0)//偏心
            {
                瞄点归心改正数 = 归心改正(L21, 瞄点e, 瞄点q, D);
            }
            else
            {
                瞄点归心改正数 = 0;
            }
            #endregion 问题1
            归心改正数 = 设站归心改正数 + 瞄点归心改正数;//这里方向归心改正等于两个归心改正的和
            return 归心改正数;
        }
        /// <summary>
        /// 归心改正
        /// </summary>
        public double 归心改正(double L, double e, double q, double D)
        {
            double 归心改正数;
            // e·sin(L+q)/D is in radians when e and D share a unit; e = 0.05 m, L+q = π/2 and D =
            // 1000 m give 5e-5 rad, about 10.3″.
            归心改正数 = e * Math.Sin(L + q) / D;
            return 归心改正数;
        }
        #region 边长改正(e、q是指偏心距,e‘、q’是指目标点偏心距)
        #region 不考虑第三点归心改正
        /// <summary>
        /// 距离归心改正
        /// </summary>
        public double 距离归心改正(double 设站e, double 设站q, double 瞄点e, double 瞄点q, double D)
        {
            double 设站相关项, 瞄点相关项, 距离改正数;
            // Returns the centred length itself, not an increment to add to D; D = 1000, 设站e =
            // 0.1, 设站q = 0 and 瞄点e = 0 give 999.9.
            设站相关项 = D - 设站e * Math.Cos(设站q) - 瞄点e * Math.Cos(瞄点q);
            设站相关项 = 设站相关项 * 设站相关项;

            瞄点相关项 = 设站e * Math.Sin(设站q) + 瞄点e * Math.Sin(瞄点q);
            瞄点相关项 = 瞄点相关项 * 瞄点相关项;

            距离改正数 = Math.Sqrt(设站相关项 + 瞄点相关项);
            return 距离改正数;
        }
        #endregion 只考虑同一条直线上的两点
        #endregion 边长改正

        #region 边角改正
        /// <summary>
        /// 求球面角超
        /// </summary>
        public double 球面角超(double a, double b, double c, double Rm)
        {
            // The excess is the triangle's plane area (Heron) over Rm², in radians; the sides and
            // Rm must share one length unit.
            double 半周长 = (a + b + c) / 2;
            // For an equilateral triangle with 10 km sides and Rm = 6371 km the area is about
            // 4.33e7 m², giving about 1.07e-6 rad (0.22″); side lengths that cannot form a
            // triangle make the product negative and the result NaN.
            return Math.Sqrt(半周长 * (半周长 - a) * (半周长 - b) * (半周长 - c)) / (Rm * Rm);
        }
        /// <summary>
        /// 三角形
        /// </summary>
        public double 三角形闭合差(double a, double b, double c, double e)
        {
            // π is the angle sum of a plane triangle in radians, so a, b, c and e must all be in
            // radians and w is observed minus theoretical.
            double 圆周角 = Math.PI / 1;
            double w;
            w = a + b + c - (圆周角 + e);
            return w;
        }
        /// <summary>
        /// 三角形测角中误差
        /// </summary>
        public double 三角形测角中误差(double[] w)
        {
            double m单个三角形测角中误差;
            // Ferrero's formula m = √([ww]/3n) over the n triangle misclosures w; an empty array
            // gives NaN.
            m单个三角形测角中误差 = Math.Sqrt(w.Sum(x => x * x) / (3 * w.Length));
            return m单个三角形测角中误差;
        }
        #endregion
        #region 垂线偏差分量
        /// <summary>
        /// 垂线偏差分量
        /// </summary>
        public void 垂线偏差分量(double Btw, double Ltw, double B, ref double L, ref double ee, ref double nn)
        {
            // Computes η from the longitude difference scaled by cos of the astronomic latitude
            // and ξ from the latitude difference; L is passed by ref but only read.
            nn = (Ltw - L) * Math.Cos(Btw);
            ee = Btw - B;
        }

        #endregion 垂线偏差
        public void 大地到天文坐标(double B, double L, double ee, double nn, ref double Btw, ref double Ltw)
        {
            Btw = B + ee;
            // Inverse of 垂线偏差分量. Because 天文到大地坐标 divides by cos of the same Btw, running both
            // conversions in turn returns the starting B and L exactly.
            Ltw = L + nn * 1 / Math.Cos(Btw);
        }
        public void 天文到大地坐标(double Btw, double Ltw, double ee, double nn, ref double B, ref double L)
        {
            B = Btw - ee;
            L = Ltw - nn * 1 / Math.Cos(Btw);
        }
        public double 大地水准面差距(double ee1, double nn1, double ee2, double nn2, double A12, double s)
        {
            double 差距改正值;

            // Multiplies the mean of the two points' deflection components along azimuth A12 by
            // the line length s, so the result is in the unit of s.
            差距改正值 = -s * ((nn1 + nn2) * Math.Sin(A12) + (ee1 + ee2) * Math.Cos(A12)) / 2;
            return 差距改正值;
        }
        public double Bm(double 设站x, double 瞄点x)
        {
            double 纬度1, 纬度2, 平均纬度;
            // Latitudes come from each northing alone through BfNew with this instance's
            // semi-axes, and their average is returned.
            纬度1 = GeodeticSurvey.BfNew(设站x, ClsEllip.a, ClsEllip.b);
            纬度2 = GeodeticSurvey.BfNew(瞄点x, ClsEllip.a, ClsEllip.b);
            平均纬度 = (纬度1 + 纬度2) / 2;
            return 平均纬度;
        }
        public double GetB(double Nx, double Ey, bool Ey含500km)
        {
            double 概算纬度1, 概算纬度;
            // Checks the static system string before converting; if it is blank or only
            // whitespace, the process shows a message and exits.
            PopWindow("规传参数有误");
            概算纬度1 = GeodeticSurvey类.NxEyToBNew(Nx, Ey, Ey含500km, 坐标系串);
            概算纬度 = 概算纬度1;
            return 概算纬度;
        }
        public double GetR(double Nx, double Ey, bool Ey含500km)
        {
            double 概算子午线收敛角;
            PopWindow("规传参数有误");
            // The convergence is also kept in the public field r.
            r = GeodeticSurvey类.由高斯平面坐标求子午线收敛角New(Nx, Ey, Ey含500km, 坐标系串);
            概算子午线收敛角 = r;
            return 概算子午线收敛角;
        }
        void PopWindow(string 提示)
        {
            if (坐标系串.Trim() == "")
            {
                MessageBox.Show("通讯处坐标系异常:" + 提示);
                // Ends the whole process, not just this computation.
                Environment.Exit(0);
                return;
            }
        }

        public double Ym(double yk, double ya)
        {
            double ym;
            ym = (yk + ya) / 2;
            return ym;
        }
        public double 近似大地线计算(double D, double Ym, double Bm)
        {
            double 改正系数, 近似大地线;
            // The third argument is used as a radius (三差总改正 passes ClsEllip.R of the mean
            // latitude); D = 10000, Ym = 100 km and a radius of 6371 km give about 9998.77.
            改正系数 = 1 + Ym * Ym / (2 * Bm * Bm);
            近似大地线 = D / 改正系数;
            return 近似大地线;
        }
        
        /// <summary>
        /// 地面平距改到椭球大地线
        /// </summary>
        public double 地面平距改到椭球大地线(double D, double H1, double H2, double B1, double A12)
        {
            double Ds;
            Ds = 曲线平距改到椭球大地线(D, H1, H2, B1, A12);
            // The chord-to-arc term is computed from the original D, not from the height-reduced
            // Ds of the previous line.
            Ds = Ds + 大地线改正量(D, B1, A12);
            return Ds;
        }
        /// <summary>
        /// 曲线平距改到椭球大地线
        /// </summary>
        public double 曲线平距改到椭球大地线(double D, double H1, double H2, double B1, double A12)
        {
            double 曲线平距改到椭球大地线, Hm, R;
            Hm = (H1 + H2) / 2;
            R = ClsEllip.RA(B1, A12);
            // Scales by R/(R+Hm) using the azimuth-dependent radius; D = 1000, Hm = 500 and R =
            // 6371000 give about 999.92.
            曲线平距改到椭球大地线 = D * R / (R + Hm);
            return 曲线平距改到椭球大地线;
        }
        /// <summary>
        /// 电磁波斜距改到大地线
        /// </summary>
        public double 电磁波斜距改到大地线(double D, double H1, double H2, double B1, double A12)
        {
            double R, 半弦比, 高差比, 高程系数, S;
            R = ClsEllip.RA(B1, A12);
            半弦比 = D / (2 * R);
            高差比 = (H2 - H1) / D;
            高差比 = 1 - 高差比 * 高差比;
            高程系数 = (1 + H1 / R) * (1 + H2 / R);
            // Removes the height difference, reduces the chord to the ellipsoid through both
            // heights, then turns the chord into an arc of radius R; a height difference larger
            // than D makes the root negative and the result NaN.
            S = 2 * R * Math.Asin(半弦比 * Math.Sqrt(高差比 / 高程系数));
            return S;
        }
        /// <summary>
        /// 电磁波斜距改到大地线精密计算
        /// </summary>
        public double 电磁波斜距改到大地线精密计算(double D, double H1, double H2, double B1, double B2, double A12)
        {
            double h1h2, Hm, R, S;
            h1h2 = H2 - H1;
            Hm = (H1 + H2) / 2;
            // R is computed from ClsEllip.a and ClsEllip.e12 at B1 rather than from RA, so unlike
            // the other reductions it does not depend on azimuth.
            R = ClsEllip.a * Math.Sqrt(1 + ClsEllip.e12) / Math.Sqrt(1 + ClsEllip.e12 * Math.Cos(B1) * Math.Cos(B1));
            // Series terms in order: two height-difference terms, reduction by mean height,
            // chord-to-arc, and a last term using the target height, B2 and azimuth.
            S = D - 0.5 * h1h2 * h1h2 / D - 0.125 * h1h2 * h1h2 * h1h2 * h1h2 / (D * D * D) - D * Hm / R + D * D * D / (24 * R * R)
                - H2 / R * ClsEllip.e2 * D * Math.Cos(B2) * Math.Cos(B2) * Math.Cos(A12) * Math.Cos(A12);
            return S;
        }
        /// <summary>
        /// 电磁波平距改到大地线精密计算
        /// </summary>
        public double 电磁波平距改到大地线精密计算(double D, double H1, double H2, double B1, double B2, double A12)
        {
            double h1h2, 斜距, S;
            h1h2 = H2 - H1;
            // A horizontal distance is first turned back into a slope distance with Pythagoras so
            // the slope-distance series can be reused.
            斜距 = Math.Sqrt(D * D + h1h2 * h1h2);
            S = 电磁波斜距改到大地线精密计算(斜距, H1, H2, B1, B2, A12);
            return S;
        }
        public double 电磁波斜距改到大地线0(double D, double H1, double H2, double B1, double A12)
        {
            double h1h2, Hm, R, NS, S;
            h1h2 = H2 - H1;
            Hm = (H1 + H2) / 2;
            R = ClsEllip.RA(B1, A12);
            // Shorter form of the series above: one height-difference term, reduction by mean
            // height and chord-to-arc, with the radius taken from RA.
            NS = D - h1h2 * h1h2 / (2 * D) - D * Hm / R + D * D * D / (24 * R * R);
            S = NS;
            return S;
        }
        /// <summary>
        /// 大地线弦改到大地线
        /// </summary>
        public double 大地线弦到大地线(double D, double B1, double A12)
        {
            double S;
            S = D + this.大地线改正量(D, B1, A12);
            return S;
        }
        /// <summary>
        /// 大地线改正量
        /// =D^3/(24R^2)（<10km）
        /// </summary>
        public double 大地线改正量(double D, double B1, double A12)
        {
            double R, dj;
            R = ClsEllip.RA(B1, A12);
            // D = 10 km and R = 6371 km give about 1.0 mm, which is why the term only matters on
            // long lines.
            dj = D * D * D / (24 * R * R);
            return dj;
        }
        /// <summary>
        /// 垂线偏差改正
        /// </summary>
        public double 垂线偏差改正(double ee, double nn, double a12, double A12)
        {
            double B, L, a12rad;
            // a12 arrives in the DMS form that DpMSToRadin reads, while A12 must already be in
            // radians.
            a12rad = SimpleSurveyCompute类.DpMSToRadin(a12);
            B = -(ee * Math.Sin(A12) - nn * Math.Cos(A12)) * Math.Tan(a12rad);
            L = B / Const.弧度变秒;
            return L;
        }
        /// <summary>
        /// 标高差改正
        /// </summary>
        public double 标高差改正(double A12, double B2, double H)
        {
            double C, B;
            // Uses the target latitude B2, the meridian radius M(B2) and the target height H, so
            // it vanishes for a target at zero height.
            C = ClsEllip.e2 / (2 * ClsEllip.M(B2));
            B = C * H * Math.Cos(B2) * Math.Cos(B2) * Math.Sin(2 * A12);
            return B;
        }
        /// <summary>
        /// 截面差改正
        /// </summary>
        public double 截面差改正(double A12, double B1, double S)
        {
            double A, B;
            A = ClsEllip.e2 / (12 * ClsEllip.N(B1) * ClsEllip.N(B1));
            // Vanishes when sin 2A12 is zero, that is for lines running north–south or east–west,
            // and grows with the square of S.
            B = -A * S * S * Math.Cos(B1) * Math.Cos(B1) * Math.Sin(2 * A12);

            return B;
        }
        public double 三差总改正(double 设站x, double 设站y, double 瞄点x, double 瞄点y, double 瞄点大地高H, double ee, double nn, double a12)
        {
            // Works entirely from plane coordinates: distance, latitudes, azimuth and mean easting
            // are derived first, then passed to the three correction formulas and summed.
            double 近似大地线, 标高差改正数, 垂线偏差改正数, 截面差改正数, 总改正, 概算斜距, 平均横坐标, 平均纬度, 设站纬度, 瞄点纬度, 大地方位角;
            概算斜距 = SimpleSurveyCompute类.TwoPointDistance(设站x, 设站y, 瞄点x, 瞄点y);
            平均纬度 = Bm(设站x, 瞄点x);
            设站纬度 = 求纬度B(设站x, 设站y);
            瞄点纬度 = 求纬度B(瞄点x, 瞄点y);
            大地方位角 = 求大地方位角(设站x, 设站y, 瞄点x, 瞄点y);
            // Both eastings go through 自然横坐标 with the shared Ey含500km flag before averaging, so
            // the mean follows the same easting convention as the latitude conversions.
            平均横坐标 = Ym(GeodeticSurvey.自然横坐标(设站y, Ey含500km), GeodeticSurvey.自然横坐标(瞄点y, Ey含500km));

            垂线偏差改正数 = 垂线偏差改正(ee, nn, a12, 大地方位角);
            标高差改正数 = 标高差改正(大地方位角, 瞄点纬度, 瞄点大地高H);
            近似大地线 = 近似大地线计算(概算斜距, 平均横坐标, ClsEllip.R(平均纬度));
            // The section correction uses the plane distance scaled back toward the ellipsoid, not
            // the raw plane distance.
            截面差改正数 = 截面差改正(大地方位角, 设站纬度, 近似大地线);
            总改正 = 垂线偏差改正数 + 标高差改正数 + 截面差改正数;

            return 总改正;
        }
        /// <summary>
        /// 求大地方位角
        /// </summary>
        public double 求大地方位角(double 设站x, double 设站y, double 瞄点x, double 瞄点y)
        {
            double r, T12, A12;
            //对于求子午线收敛角采用起点坐标
            r = 求子午线收敛角(设站x, 设站y);
            T12 = SimpleSurveyCompute类.AzimuthAngle(设站x, 设站y, 瞄点x, 瞄点y);
            // d12 is passed as 0, so the geodetic azimuth is the grid azimuth plus convergence
            // only; T12 = 1.0 rad and r = 0.01 give 1.01.
            A12 = 坐标方位角到大地方位角(T12, r, 0);
            return A12;
        }
        /// <summary>
        /// 求子午线收敛角
        /// </summary>
        public double 求子午线收敛角(double 设站x, double 设站y)
        {
            double 子午线收敛角;
            子午线收敛角 = GeodeticSurvey类.由高斯平面坐标求子午线收敛角New(设站x, 设站y, Ey含500km, 坐标系串);
            return 子午线收敛角;
        }
        /// <summary>
        /// 求纬度B
        /// </summary>
        public double 求纬度B(double 设站x, double 设站y)
        {
            double 纬度B;
            纬度B = GeodeticSurvey类.NxEyToBNew(设站x, 设站y, Ey含500km, 坐标系串);
            return 纬度B;
        }
        /// <summary>
        /// 天文方位角到大地方位角
        /// </summary>
        public double 天文方位角到大地方位角(double Atw12, double Btw, double Ltw, double L, double du)
        {
            double A12;
            // Subtracts the astronomic-minus-geodetic longitude difference times sin of the
            // astronomic latitude and adds the extra term du, all in radians.
            A12 = Atw12 - (Ltw - L) * Math.Sin(Btw) + du;
            return A12;

        }
        /// <summary>
        /// 坐标方位角到大地方位角
        /// </summary>
        public double 坐标方位角到大地方位角(double T12, double r, double d12)
        {
            double A12;
            // Inverse of 大地方位角到坐标方位角 (T = A − r + d) for the same r and d12.
            A12 = T12 + r - d12;
            return A12;
        }
        public double 方向改化12(double Bm, double x1, double y1, double x2, double y2)
        {
            double y1y2, Wyu, 改正数12;
            y1y2 = Ym(y1, y2);
            Wyu = ClsEllip.R(Bm);
            // Result is in radians; y values are used as given, with no false-easting removal
            // here, and the second term scales with the ellipsoid's n2 and t at Bm.
            改正数12 = (0 - (1 / (6 * Wyu * Wyu)) * (x2 - x1) * (2 * y1 + y2 - y1y2 * y1y2 * y1y2 / (Wyu * Wyu))) - (ClsEllip.n2(Bm) * ClsEllip.t(Bm) * (y2 - y1) * y1y2 * y1y2 / (Wyu * Wyu * Wyu));


            return 改正数12;
        }
        public double 方向改化21(double Bm, double x1, double y1, double x2, double y2)
        {
            double y1y2, Wyu, 改正数21, 改正数12;
            y1y2 = Ym(y1, y2);
            Wyu = ClsEllip.R(Bm);
            改正数12 = (1 / (6 * Wyu * Wyu)) * (x2 - x1) * (y1 + 2 * y2 - y1y2 * y1y2 * y1y2 / (Wyu * Wyu));
            // The main term carries the opposite sign to 方向改化12, so for nearly equal y1 and y2 the
            // two reductions are close to equal and opposite; 改正数12 here is only an intermediate.
            改正数21 = 改正数12 + (ClsEllip.n2(Bm) * ClsEllip.t(Bm) * (y2 - y1) * y1y2 * y1y2 / (Wyu * Wyu * Wyu));


            return 改正数21;
        }

        public double 距离改化(double s, double y1, double y2, double Bm)
        {
            double Ym, w, R, 改正w;
            w = y2 - y1;
            Ym = (y1 + y2) / 2;//0.5(y1+y2)
            R = ClsEllip.R(Bm);
            // Ellipsoid-to-Gauss-plane scale factor; s = 1000, a mean easting of 100 km and R =
            // 6371 km give about 1000.123.
            改正w = 1 + Ym * Ym / (2 * R * R) + w * w / (24 * R * R) + Ym * Ym * Ym * Ym / (24 * R * R * R * R);
            return s * 改正w;

        }

        public double 距离改化2(double s, double y1, double y2, double Bm)
        {
            double Ym, N, y, 轨迹曲率半径, yy, 改正w;
            Ym = (y1 + y2) / 2;
            y = y2 - y1;
            N = ClsEllip.a * Math.Sqrt(1 + ClsEllip.e12);
            yy = 1 + ClsEllip.e12 * Math.Cos(Bm) * Math.Cos(Bm);
            yy = yy * yy;
            // Multiplying out gives Ym²·yy/(2N²) + y²·yy/(24N²) + Ym⁴·yy²/(24N⁴), the same three
            // terms as 距离改化 with yy/N² in place of 1/R².
            轨迹曲率半径 = (Ym * Ym + y * y / 12 + Ym * Ym * Ym * Ym * yy / (12 * N * N)) * (yy / (2 * N * N));
            改正w = 1 + 轨迹曲率半径;
            return s * 改正w;
        }
        /// <summary>
        /// 大地方位角到坐标方位角
        /// </summary>
        public double 大地方位角到坐标方位角(double A12, double r, double d12)
        {
            double 大地方位角到坐标方位角;
            // Exact inverse of 坐标方位角到大地方位角 for the same r and d12.
            大地方位角到坐标方位角 = A12 - r + d12;
            return 大地方位角到坐标方位角;

        }
    }

}
