/*
 * Plane-survey geometry helpers on the partial SimpleSurveyCompute class: a height difference from
 * a pair of vertical-angle readings, horizontal distances, solving triangles by the law of cosines
 * and the law of sines, the angle between two sides at a vertex, and a report from a station to
 * several points. Most overloads only unpack Point, PointF or Point3D into coordinate doubles and
 * hand them to one core method per task. Angles are computed in radians. Methods that return
 * display values pass them through RadinToDpMS, and the triangle routines convert them back with
 * DpMSToRadin to get an angular misclosure. The static report reads points from a file, takes the
 * first as the station and the second as the backsight, and builds one string from each point's
 * azimuth and angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1591 // 缺少对公共可见类型或成员的 XML 注释

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class SimpleSurveyCompute
    {
        /// <summary>
        /// 求两点高差
        /// </summary>
        /// <param name="verticalAngle">返回竖直角</param>
        /// <param name="slantOrLevelDistance">斜距或平距</param>
        /// <param name="i">仪器高</param>
        /// <param name="v">目标高</param>
        /// <param name="isSlantDistance">是否是斜距还是平距false是平距</param>
        public double AltitudeDifference(double dL, double dR, out double ix, out double verticalAngle, double slantOrLevelDistance, double i, double v, bool isSlantDistance)
        {
            // Both out values are set here, before any distance work, so callers get ix and the
            // vertical angle on either branch; only the angle feeds the height difference.
            垂直角计算(dL, dR, out ix, out verticalAngle);
            double dT = 0;
            if (isSlantDistance)
            {
                // A slant distance is first reduced to a level distance with the same vertical
                // angle, so the four-argument overload always receives a horizontal distance.
                dT = AltitudeDifference(SlantToLevelDistance(slantOrLevelDistance, verticalAngle), verticalAngle, i, v);
            }
            else
            {
                dT = AltitudeDifference(slantOrLevelDistance, verticalAngle, i, v);
            }

            return dT;
        }
        /// <summary>
        /// 两点距离(平距)
        /// </summary>
        public double TwoPointDistance(double startNx, double startEy, double endNx, double endEy)
        {
            double value = 0;
            try
            {
                // Squaring the differences makes the order of the two points irrelevant; for
                // example, (0,0) to (3,4) gives sqrt(9+16) = 5.
                var dn = startNx - endNx;
                var de = startEy - endEy;
                var dn2 = dn * dn;
                var de2 = de * de;
                var sum = dn2 + de2;
                value = Math.Sqrt(sum);
            }
            catch
            {
                value = 0;
            }
            return value;
        }
        /// <summary>
        /// 两点距离(平距)
        /// </summary>
        public double TwoPointDistance(Point A, Point B)
        {
            double value = 0;
            // Point.x is passed as the north value and Point.y as the east value.
            value = TwoPointDistance(A.x, A.y, B.x, B.y);
            return value;
        }
        /// <summary>
        /// 两点距离(平距)
        /// </summary>
        public double TwoPointDistance(double dx, double dy)
        {
            double value = 0;

            try
            {
                value = Math.Sqrt(dx * dx + dy * dy);
            }
            catch
            {
                value = 0;
            }
            return value;

        }

        private double TwoPointDistance(System.Drawing.PointF a, System.Drawing.PointF b)
        {
            var value = TwoPointDistance((a.X - b.X), (a.Y - b.Y));
            return value;
        }

        private double TwoPointDistance(System.Windows.Media.Media3D.Point3D a, System.Windows.Media.Media3D.Point3D b)
        {
            // Only X and Y are used and Z is ignored, so two points at the same plan position but
            // different heights give 0.
            var value = TwoPointDistance(a.X - b.X, a.Y - b.Y);
            return value;
        }

        /// <summary>
        /// 余弦定理，计算边a对应角
        /// </summary>
        /// <param name="a">边a</param>
        /// <param name="b">边b</param>
        /// <param name="c">边c</param>
        /// <returns>弧度</returns>
        public double 余弦定理(double a, double b, double c)
        {
            double cosb;
            string s = "";
            // Non-positive sides are only logged; the computation still goes on with them.
            if (a <= 0.00 || b <= 0.00 || c <= 0.00)
            {
                s = string.Format("suanfa/yuxuandingli({0}, {1} ,{2})", a, b, c);
                TorvazaCommon.LogResult.FileText(s);
            }
            // For a=3, b=4, c=5 this gives (16+25−9)/40 = 0.8, and Acos gives about 0.6435 rad
            // (36.87°), the angle opposite side a.
            cosb = (b * b + c * c - a * a) / (2 * b * c);
            // A cosine outside [−1, 1] means the lengths cannot close a triangle (for example 1,
            // 2, 5 gives 1.4). The case is logged and 0 is returned rather than the NaN that
            // Math.Acos would give.
            if (Math.Abs(cosb) > 1)
            {
                s = "suanfa/yuxuandingli(" + a + ", " + b + " ," + c + ")";
                TorvazaCommon.LogResult.FileText(s);
                return 0.0;
            }
            var value = Math.Acos(cosb);
            return value;

        }


        public double Asin1(double a, double s, double e)
        {
            // Sine rule: sin(a)/s is the common ratio, and multiplying it by e gives the sine of
            // the angle opposite e. A ratio above 1 makes Math.Asin return NaN.
            var value = Math.Asin(Math.Sin(a) / s * e);
            return value;
        }
        /// <summary>
        /// 正弦定理求角值
        /// </summary>
        /// <param name="B">返回角B的弧度值</param>
        public int 正弦定理(double A, double sa, double sb, ref double B)
        {
            // k counts the triangles that fit the side-side-angle data (0, 1 or 2). B keeps the
            // principal arcsine unless a branch below replaces it.
            int k = 0;
            B = Math.Asin(Math.Sin(A) / sa * sb);
            if (A < Math.PI / 2 && A > 0)
            {
                // For an acute A the deciding length is the height sb·sin(A): a shorter sa reaches
                // no triangle, and an equal sa gives the single right-angled one.
                if (sa < sb * Math.Sin(A))
                    k = 0;
                else if (sa == sb * Math.Sin(A))
                {
                    B = Math.PI / 2;
                    k = 1;
                }
                else if (sa >= sb)
                    k = 1;
                else if (sb * Math.Sin(A) < sa && sa < sb)
                {
                    // Ambiguous band example: A=30°, sa=3, sb=4 gives a height of 2 < 3 < 4. Then
                    // B = asin(0.5·4/3) ≈ 41.81°, and A+B < 180°, so k=2. The second solution,
                    // 180° − 41.81° = 138.19°, is left to the caller.
                    if (A + Math.PI - B >= Math.PI)
                        k = 1;
                    else if (A + B >= Math.PI)
                    {
                        B = Math.PI - B;
                        k = 1;
                    }
                    else
                        k = 2;
                }
                else
                    k = 0;
            }
            else
            {
                // When A is not acute (or not positive), a triangle exists only if sa is longer
                // than sb, and then there is exactly one.
                if (sa <= sb)
                    k = 0;
                else
                    k = 1;
            }
            return k;
        }


        /// <summary>
        /// 正弦定理求边值
        /// </summary>
        public double 正弦定理求边(double b, double p, double S)
        {
            // Returns the side opposite angle b from side S opposite angle p; for example, b=90°,
            // p=30° and S=1 give 2.
            var value = (Math.Sin(b) * S) / Math.Sin(p);
            return value;
        }

        /// <summary>
        /// 正弦定理求角值，无解时返回-1
        /// </summary>
        public double Asin00(double A, double sa, double sp)
        {
            // Uses the same case analysis as 正弦定理 but folds the outcome into the returned angle:
            // −1 when no triangle fits, and π/2 in the tangent case.
            var jj = Math.Asin(Math.Sin(A) / sa * sp);
            double B;
            if (A < Math.PI / 2 && A > 0)
            {
                if (sa < sp * Math.Sin(A))
                    B = -1;
                else if (sa == sp * Math.Sin(A))
                    B = Math.PI / 2;
                else if (sa >= sp)
                    B = jj;
                else if (sp * Math.Sin(A) < sa && sa < sp)
                {
                    // In this band sin(jj) exceeds sin(A) with both angles acute, so jj > A and
                    // this branch yields 0.
                    if ((A + Math.PI) - jj >= Math.PI)
                        B = jj;
                    else
                        B = 0;
                }
                else
                    B = -1;
            }
            else
            {
                // Same rule as in 正弦定理: a non-acute A needs sa longer than sp, otherwise −1.
                if (sa <= sp)
                    B = -1;
                else
                {
                    B = jj;
                }

            }
            return B;
        }

        /// <summary>
        /// 两边夹角串
        /// </summary>
        /// <param name="ax">a点坐标</param>
        /// <param name="ay">a点坐标</param>
        /// <param name="bx">b点坐标</param>
        /// <param name="by">b点坐标</param>
        /// <param name="cx">c点坐标</param>
        /// <param name="cy">c点坐标</param>
        public string 两边夹角串(Double ax, Double ay, Double bx, Double by, Double cx, Double cy)
        {
            var value = 两边夹角(ax, ay, bx, by, cx, cy);
            // The radian angle goes through RadinToDpMS with 4 as the second argument, and the
            // string is that number's default ToString.
            var dm = RadinToDpMS(value, 4);
            var str = dm.ToString();//先角度，再分秒
            return str;
        }
        /// <summary>
        /// 两边夹角，以b点为顶点
        /// </summary>
        /// <param name="ax">a点坐标</param>
        /// <param name="ay">a点坐标</param>
        /// <param name="bx">b点坐标</param>
        /// <param name="by">b点坐标</param>
        /// <param name="cx">c点坐标</param>
        /// <param name="cy">c点坐标</param>
        /// <returns>弧度值</returns>
        public double 两边夹角(Double ax, Double ay, Double bx, Double by, Double cx, Double cy)
        {
            double jiaodu;
            // Both azimuths are measured from vertex b; the result is the turn from side b→c to
            // side b→a.
            double jvA = AzimuthAngle(bx, by, ax, ay);
            double jvB = AzimuthAngle(bx, by, cx, cy);
            jiaodu = jvA - jvB;
            // Example: azimuth b→a is 30° and b→c is 300°, so 30 − 300 = −270°, plus 360° gives
            // 90°.
            if (jiaodu < 0)
            {
                jiaodu = jiaodu + 2 * Math.PI;
            }
            return jiaodu;
        }

        public double 两边夹小角(double ax, double ay, double bx, double by, double cx, double cy)
        {
            var jiao = 两边夹角(ax, ay, bx, by, cx, cy);
            // A reflex result is folded onto its complement to a full turn, so 270° becomes 90°;
            // the returned angle is at most π.
            if (jiao > Math.PI)
            {
                jiao = 2 * Math.PI - jiao;
            };
            return jiao;
        }

        /// <summary>
        /// 两边夹角
        /// </summary>
        /// <returns>小于180度的角</returns>
        public double 两边夹小角(Point A, Point B, Point C)
        {
            var value = 两边夹小角(A.x, A.y, B.x, B.y, C.x, C.y);
            return value;
        }
        /// <summary>
        /// 两边夹角串
        /// </summary>
        /// <returns>C点相对A->B的夹角</returns>
        public string 两边夹角串(Point A, Point B, Point C)
        {
            var value = 两边夹角串(A.x, A.y, B.x, B.y, C.x, C.y);
            return value;
        }

        /// <summary>
        /// 两边夹角
        /// </summary>
        /// <returns>C点相对A->B的夹角</returns>
        public  double 两边夹角(Point A, Point B, Point C)
        {
            // B is the vertex here: the result is azimuth B→A minus azimuth B→C.
            var value = 两边夹角(A.x, A.y, B.x, B.y, C.x, C.y);
            return value;
        }

        /// <summary>
        /// 三角形三边三内角
        /// </summary>
        public List<double> 三角形三边三内角(Point A, Point B, Point C)
        {
            List<Double> list = new List<double>();
            list.Add(TwoPointDistance(A, B));
            list.Add(TwoPointDistance(B, C));
            list.Add(TwoPointDistance(C, A));
            // Each vertex angle is the smaller angle between the two sides there (C→A→B at A, and
            // so on), so the interior angle comes out whatever the winding order of A, B, C.
            list.Add(RadinToDpMS(两边夹小角(C, A, B), 4));//A
            list.Add(RadinToDpMS(两边夹小角(A, B, C), 4));//B
            list.Add(RadinToDpMS(两边夹小角(B, C, A), 4));//C
            // Misclosure: the three angles are converted back to radians, summed, reduced by π and
            // scaled by Const.P206265. For a plane triangle it is nonzero only through rounding in
            // RadinToDpMS at 4 places.
            list.Add(((DpMSToRadin(list[3]) + DpMSToRadin(list[4]) + DpMSToRadin(list[5]) - Math.PI) * Const.P206265));
            return list;
        }
        /// <summary>
        /// 三角形三内角返回的前三个数是角度，最后一个误差，单位：〃
        /// </summary>
        public List<double> 三角形三内角(Point A, Point B, Point C)
        {
            List<Double> list = new List<double>();
            
            list.Add(RadinToDpMS(两边夹小角(C, A, B), 4));//A
            list.Add(RadinToDpMS(两边夹小角(A, B, C), 4));//B
            list.Add(RadinToDpMS(两边夹小角(B, C, A), 4));//C
            list.Add(((DpMSToRadin(list[0]) + DpMSToRadin(list[1]) + DpMSToRadin(list[2]) - Math.PI) * Const.P206265));
            return list;
        }
        /// <summary>
        /// 三角形最大角小于180度
        /// </summary>
        public double 三角形最大角(Point A,Point B,Point C)
        {

            // The maximum is taken over the whole returned list: three angles in RadinToDpMS form
            // plus the misclosure as the fourth entry.
            List<Double> list = 三角形三内角(A, B, C);
            var s= list.Max();
            return s;
        }

        public double 三角形最大角(double a, double b, double c)
        {
            double Jiao0;
            List<Double> list = new List<double>();
            // Each call puts first the side whose opposite angle is wanted. Sides 3, 4, 5 give
            // 36.87°, 53.13° and 90°, so the result is π/2 in radians, unlike the Point overload.
            Jiao0 = 余弦定理(a, b, c);
            list.Add(Jiao0);
            Jiao0 = 余弦定理(b, a, c);
            list.Add(Jiao0);
            Jiao0 = 余弦定理(c, b, a);
            list.Add(Jiao0);
            var value = list.Max();
            return value;
        }

        /// <summary>
        /// 设站点到诸点方位角水平角计算
        /// </summary>
        /// <param name="数据文件格式">数据文件格式</param>
        public static string 设站点到诸点方位角水平角计算(string 数据文件路径, string 数据文件格式)
        {
            SimpleSurveyCompute t = new SimpleSurveyCompute();
            List<Point> ljsj;
            string str = "";
            double angle, jiao;

            // The list must hold at least one point, since ljsj[0] (the station) is read
            // unconditionally. The format string is also handed to the file reader.
            ljsj = 读数据文件返回点集(数据文件路径, 数据文件格式);
            str = str + ljsj[0].点名 + TorvazaStation.站点到诸点方位角水平角计算节点;
            for (int i = 1; i < ljsj.Count; i++)
            {
                // The azimuth is always measured from the station to each target.
                angle = t.AzimuthAngle(ljsj[0], ljsj[i]);
                // The first target is the backsight; the angle is turned at the station, clockwise
                // from the backsight when the format asks for 0 to 360 degrees.
                jiao = t.RadinToDpMS(数据文件格式.Contains("360") ? t.两边夹角(ljsj[i], ljsj[0], ljsj[1]) : t.两边夹小角(ljsj[1], ljsj[0], ljsj[i]), 0);
                // Each record is the point name, the angle (after RadinToDpMS with 0) to two
                // decimals followed by ″, and the azimuth in degrees to six decimals, closed by
                // ");". For i = 1 the target is the backsight, so its angle is zero.
                str = str + ljsj[i].点名 + "," + jiao.ToString("0.00″") + "," + t.RadinToDegree(angle).ToString("0.000000°") + ");";
            }
            return str;
        }
        public static string 设站点到诸点方位角水平角计算(string 数据文件路径)
        {
            // This format string lacks "360", so every angle is folded to at most 180°.
            string s = 设站点到诸点方位角水平角计算(数据文件路径, "点名,x,y(水平角都小于180)");
            return s;
        }

        public static string 设站点到诸点方位角水平角计算(string 数据文件路径, int 输零)
        {
            // The value of 输零 is never read; choosing this overload only selects the format
            // containing "360", so angles run from 0 to 360°.
            string s = 设站点到诸点方位角水平角计算(数据文件路径, "点名,x,y(水平角从零到360)");
            return s;
        }
    }

}
