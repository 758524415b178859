/*
 * Solves the plane coordinates of an unknown point P from two known points A and B plus whichever
 * of five values were observed: the angles at A, B and P, and the sides from A and from B. Pxy
 * runs Judge to mark each value as known (positive) or unknown, then picks one route in a fixed
 * priority: extending from B, extending from A, forward intersection on two angles, or
 * intersection on two sides. Most routes write the result into the shared P object, and several
 * helpers overwrite the angle fields, so later solves see the changed values. PxyLBBJJ covers
 * one-angle-one-side cases by deriving a missing angle with a sine-rule step first. The remaining
 * methods compute azimuths, triangle angles folded into [0, π] with a side flag, and two-station
 * intersections built from backsight and foresight readings.
 */
using System;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public class Triangle
    {
        public static bool A是左点 = true;

        private Point A, B, P;
        /// <summary>
        /// These five values drive Judge and every route in Pxy, always in the order 前视方向, 到前视方向,
        /// 到顶角前交方向, 前视边, 到前视边. The angles are in radians, since the routes combine them with
        /// Math.PI. 观测了顶角和左边 and its siblings overwrite them, and so does 求三角形左角, which writes
        /// 前视方向.
        /// </summary>
        private double 前视边, 到前视边, 前视方向, 到前视方向;//在程序中 前视即为左前视 到前视方向 即为 到左前视方向 到左点方向
        private double 到顶角前交方向;
        private SimpleSurveyCompute simpleSurveyCompute;
        /// <summary>
        /// Written only by Judge, which resets it on each call, and read by Pxy straight afterwards
        /// to reject inputs with fewer than two known values.
        /// </summary>
        private int 已知条件计数器;
        /// <summary>
        /// Scratch results of the last sine-rule step. 正弦定理角 is passed by ref, so each call
        /// replaces it.
        /// </summary>
        private double AB边长, 正弦定理角;

        /// <summary>
        /// Any value that is zero, negative or NaN counts as unknown, because Judge only accepts
        /// values greater than 0.
        /// </summary>
        public Triangle(Point leLeftPoint, Point rightPoint, Point unKnownPoint, double aAngle, double bAngle, double pAngle, double leftSide, double rightSide)
        {
            simpleSurveyCompute = new SimpleSurveyCompute();
            已知条件计数器 = 0;
            正弦定理角 = 0;
            A = leLeftPoint;
            B = rightPoint;
            P = unKnownPoint;
            前视方向 = aAngle;
            到前视方向 = bAngle;
            到顶角前交方向 = pAngle;
            前视边 = leftSide;
            到前视边 = rightSide;
        }

        /// <summary>
        /// abplr must hold at least five items in the order A angle, B angle, P angle, left side,
        /// right side, or the indexing throws.
        /// </summary>
        public Triangle(Point leLeftPoint, Point rightPoint, Point unKnownPoint, double[] abplr)
        {
            simpleSurveyCompute = new SimpleSurveyCompute();
            已知条件计数器 = 0;
            正弦定理角 = 0;
            A = leLeftPoint;
            B = rightPoint;
            P = unKnownPoint;
            前视方向 = abplr[0];
            到前视方向 = abplr[1];
            到顶角前交方向 = abplr[2];
            前视边 = abplr[3];
            到前视边 = abplr[4];
        }

        /// <summary>
        /// A, B and P stay null here, so Pxy shows its empty-point message and returns null until
        /// they are set some other way.
        /// </summary>
        public Triangle()
        {
            simpleSurveyCompute = new SimpleSurveyCompute();
            已知条件计数器 = 0;
            正弦定理角 = 0;
        }

        /// <summary>
        /// Each read reruns the full solve, which can show message boxes. The value comes from the
        /// solved point, and is NaN when the known values do not fix P.
        /// </summary>
        public double pX
        {
            get
            {
                Point p = Pxy();
                return p == null ? double.NaN : p.x;
            }
        }
        public double pY
        {
            get
            {
                Point p = Pxy();
                return p == null ? double.NaN : p.y;
            }
        }
        /// <summary>
        /// Returns the same object the solve produced, which for most routes is the field P itself,
        /// or null when nothing was solved.
        /// </summary>
        public Point pXY
        {
            get
            {
                Point p = Pxy();
                return p;
            }
        }
        /// <summary>
        /// Dereferences A and B directly, so it throws when either one is null, unlike Pxy, which
        /// checks for that.
        /// </summary>
        public double AToBDistance
        {
            get
            {
                return Sab(A, B);
            }
        }

        public double AToBAzimuthAngle
        {
            get
            {
                return TwoPointAzimuthAngle(A, B);
            }
        }

        /// <summary>
        /// 按 左前视方向、到前视方向、顶角方向、左边、右边 的顺序，已知(大于0)记为1，未知记为0，并统计已知条件的个数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="p"></param>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public string Judge(double a, double b, double p, double l, double r)
        {
            // Builds a five-character flag string and recounts the known values. For example,
            // Judge(0.5, 0.8, 0, 120, 0) returns "11010" and leaves the counter at 3. NaN gives
            // '0', because every comparison with NaN is false.
            string s = "";
            bool aB, bB, pB, rB, lB;

            已知条件计数器 = 0;
            aB = a > 0;
            if (aB) { s += "1"; 已知条件计数器++; }
            else s += "0";
            bB = b > 0;
            if (bB) { s += "1"; 已知条件计数器++; }
            else s += "0";
            pB = p > 0;
            if (pB) { s += "1"; 已知条件计数器++; }
            else s += "0";
            lB = l > 0;
            if (lB) { s += "1"; 已知条件计数器++; }
            else s += "0";
            rB = r > 0;
            if (rB) { s += "1"; 已知条件计数器++; }
            else s += "0";
            return s;
        }

        /// <summary>
        /// 在程序中 未知点P是随着 已知有向角AB方向计算 的不同计算方法 会变化坐标的
        /// </summary>
        /// <returns></returns>
        public Point Pxy()
        {
            // The first matching pair of known values decides the route, so extra known values are
            // ignored. With "11010" (A angle, B angle and left side), B angle plus right side
            // fails and A angle plus left side matches, so OBranchLead runs and forward
            // intersection is never tried. Two known values that match no branch, such as "00110"
            // (P angle and left side), fall through to null without any message. Every route
            // except the null one writes into P, so P must not be null.
            string s = null;
            string s1 = null;
            double d;
            bool ai, bi, pi, li, ri;
            Point p = null;

            // Without both known points nothing can be solved, so this shows the point names and
            // returns null, as for too few known values below.
            if (A == null || B == null)
            {
                s1 = string.Format("为空的点名为：{0},{1},{2}", P?.点名, A?.点名, B?.点名);
                MessageBox.Show(s1, "提示");
                return null;
            }
            // Judge must run before the counter checks below, because it is what sets the counter.
            s = Judge(前视方向, 到前视方向, 到顶角前交方向, 前视边, 到前视边);

            if (已知条件计数器 == 0)
            {
                MessageBox.Show("没有已知条件", "提示");
                return null;
            }
            if (已知条件计数器 == 1)
            {
                MessageBox.Show("已知条件不足", "提示");
                return null;
            }

            d = Sab(A, B);

            ai = s[0] == '1';
            bi = s[1] == '1';
            pi = s[2] == '1';
            li = s[3] == '1';
            ri = s[4] == '1';
            //0表示条件未知，1表示已知

            if (bi && ri) p = BranchLead();
            else
            {
                if (ai && li) p = OBranchLead();
                else
                {
                    if (ai && bi) p = ForwardIntersectionPxy();
                    else
                    {
                        // The angle at A comes from the triangle sum A = π − B − P. For example, B
                        // = 1.0 and P = 1.2 give A ≈ 0.9416. The derived angle is passed on but
                        // not stored in 前视方向.
                        if (bi && pi) p = ForwardIntersectionPxy(A, B, P, Math.PI - 到前视方向 - 到顶角前交方向, 到前视方向);
                        else
                        {
                            // Same angle-sum rule, applied to B: B = π − A − P.
                            if (ai && pi) p = ForwardIntersectionPxy(A, B, P, 前视方向, Math.PI - 前视方向 - 到顶角前交方向);
                            else
                            {
                                // Sides from both ends fix P without any angle, so the P angle
                                // here adds nothing to the calculation. The next branch reaches
                                // the same intersection.
                                if (pi && li && ri) p = 左右边交会();
                                else
                                {
                                    if (li && ri) p = 观测了左边和右边();
                                    else p = null;
                                }
                            }
                        }
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// <para> 判断 观测了顶角和左边</para>
        /// <para> 判断 观测了顶角和右边</para>
        /// <para> 判断 观测了左角和右边</para>
        /// <para> 判断 观测了右角和左边</para>
        /// </summary>
        /// <returns></returns>
        public Point PxyLBBJJ(string bl)
        {
            // Unlike Pxy, this skips the null-point and count checks. It tests the four
            // angle-plus-side pairs in the order listed above and returns null when none matches.
            // Each handler overwrites the angle fields, so later reads of pX or pXY run Pxy
            // against the derived angles.
            string s = null;
            Point p = null;
            bool ai, bi, pi, li, ri;

            s = Judge(前视方向, 到前视方向, 到顶角前交方向, 前视边, 到前视边);

            ai = s[0] == '1';
            bi = s[1] == '1';
            pi = s[2] == '1';
            li = s[3] == '1';
            ri = s[4] == '1';

            if (pi && li)/*第1种情况*/{ p = 观测了顶角和左边(bl); }
            else
            {
                if (pi && ri)/*第2种情况*/{ p = 观测了顶角和右边(bl); }
                else
                {
                    if (ai && ri)/*第3种情况*/{ p = 观测了左角和右边(bl); }
                    else
                    {
                        if (bi && li)/*第4种情况*/{ p = 观测了右角和左边(bl); }
                        else p = null;
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// 适用于"观测了左边和右边"的情况
        /// </summary>
        /// <returns></returns>
        public Point 观测了左边和右边()
        {
            Point p = 左右边交会();
            return p;
        }
        /// <summary>
        /// 已知条件为A坐标,B坐标,观测顶角和左边,用正弦定理求出到前视方向后按反分法求P点
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public Point 观测了顶角和左边(string bl)
        {
            // Passes angle P, side AB and the left side. The angle written back is used as the
            // angle at B, then A follows from the angle sum, and the point is extended from A
            // along the left side. When bl is "求PA和PB边", the supplement π − angle is used instead,
            // which is the second triangle the same side-side-angle data allows.
            AB边长 = simpleSurveyCompute.TwoPointDistance(A, B);
            simpleSurveyCompute.正弦定理(到顶角前交方向, AB边长, 前视边, ref 正弦定理角);
            if (bl == "求PA和PB边")
            {
                正弦定理角 = Math.PI - 正弦定理角;
            }
            到前视方向 = 正弦定理角;
            前视方向 = Math.PI - 到前视方向 - 到顶角前交方向;

            return OBranchLead();
        }
        private Point 观测了顶角和右边(string bl)
        {
            // Mirror image of 观测了顶角和左边. With the right side, the sine-rule angle becomes the angle
            // at A, B = π − A − P follows, and the point is extended from B along the right side.
            AB边长 = simpleSurveyCompute.TwoPointDistance(A, B);
            simpleSurveyCompute.正弦定理(到顶角前交方向, AB边长, 到前视边, ref 正弦定理角);
            if (bl == "求PA和PB边")
            {
                正弦定理角 = Math.PI - 正弦定理角;
            }
            前视方向 = 正弦定理角;
            到前视方向 = Math.PI - 前视方向 - 到顶角前交方向;

            return BranchLead();
        }
        /// <summary>
        /// 已知条件为A坐标,B坐标,左角和右边,用正弦定理求出顶角后按正分法求P点
        /// </summary>
        /// <returns></returns>
        public Point 观测了左角和右边(string bl)
        {
            // Passes angle A, the right side and AB. The result becomes the angle at P, and B = π
            // − A − P follows before extending from B. The bl string swaps in the supplementary
            // angle, as in the other cases.
            AB边长 = simpleSurveyCompute.TwoPointDistance(A, B);
            simpleSurveyCompute.正弦定理(前视方向, 到前视边, AB边长, ref 正弦定理角);
            if (bl == "求PA和PB边")
            {
                正弦定理角 = Math.PI - 正弦定理角;
            }
            到顶角前交方向 = 正弦定理角;
            到前视方向 = Math.PI - 前视方向 - 到顶角前交方向;

            return BranchLead();
        }
        /// <summary>
        /// 已知条件为A坐标,B坐标,右角和左边,用正弦定理求出顶角后按反分法求P点
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public Point 观测了右角和左边(string bl)
        {
            // Passes angle B, the left side and AB. The result becomes the angle at P, and A = π −
            // B − P follows before extending from A along the left side.
            AB边长 = simpleSurveyCompute.TwoPointDistance(A, B);
            simpleSurveyCompute.正弦定理(到前视方向, 前视边, AB边长, ref 正弦定理角);
            if (bl == "求PA和PB边")
            {
                正弦定理角 = Math.PI - 正弦定理角;
            }
            到顶角前交方向 = 正弦定理角;
            前视方向 = Math.PI - 到前视方向 - 到顶角前交方向;

            return OBranchLead();
        }


        /// <summary>
        /// 判断 观测了左边和右边
        /// </summary>
        /// <returns></returns>
        private Point 左右边交会()
        {
            // The computed coordinates are copied into the shared P, so the caller gets the field
            // object back and P keeps its name.
            Point p = new Point();

            p = simpleSurveyCompute.Pxy(A, B, 前视边, 到前视边);
            P.x = p.x;
            P.y = p.y;
            return P;
        }

        /// <summary>
        /// 正分法
        /// </summary>
        /// <param name="pName">点名</param>
        /// <param name="A">A点</param>
        /// <param name="B">B点</param>
        /// <param name="bAngle">到前视方向</param>
        /// <param name="r">右边</param>
        /// <returns></returns>
        public Point BranchLead(string pName, Point A, Point B, double bAngle, double r)
        {
            double x, y;
            Point p = new Point();
            // Uses B as the station, the azimuth from B to A as the reference with reading 0, then
            // turns bAngle and runs distance r. This overload returns a new Point carrying pName.
            simpleSurveyCompute.BranchLead(true, B.x, B.y, TwoPointAzimuthAngle(B, A), 0d, bAngle, r, out x, out y);
            p.x = x;
            p.y = y;
            p.点名 = pName;
            return p;
        }
        public Point BranchLead(Point A, Point B, double 左角, double r)
        {
            double x, y;
            Point p = new Point();
            // Same calculation as the named overload, but the returned Point gets no name.
            simpleSurveyCompute.BranchLead(true, B.x, B.y, TwoPointAzimuthAngle(B, A), 0d, 左角, r, out x, out y);
            p.x = x;
            p.y = y;
            return p;
        }
        /// <summary>
        /// 正分法求未知点
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="P"></param>
        /// <param name="bAngle"></param>
        /// <param name="r"></param>
        public Point BranchLead(Point A, Point B, Point P, double bAngle, double r)
        {
            double x, y;
            // Writes the result into the P passed in and returns that same object, so the caller's
            // point is changed in place.
            simpleSurveyCompute.BranchLead(true, B.x, B.y, TwoPointAzimuthAngle(B, A), 0d, bAngle, r, out x, out y);
            P.x = x;
            P.y = y;
            return P;
        }
        public Point BranchLead()
        {
            return BranchLead(A, B, P, 到前视方向, 到前视边);
        }
        /// <summary>
        /// 反分法，适用于 观测了顶角和左边（左前视距离边就是左边距离）的情况
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="aAngle"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public Point OBranchLead(string pName, Point A, Point B, double aAngle, double l)
        {
            double x, y;
            Point p = new Point();
            // Stations at A with the azimuth A→B as the reference. The angle is passed as 2π −
            // aAngle, so it turns the opposite way from the turn at B in BranchLead, and both
            // routes put P on the same side of AB. For example, aAngle = 0.5 is sent as about
            // 5.7832.
            simpleSurveyCompute.BranchLead(true, A.x, A.y, TwoPointAzimuthAngle(A, B), 0d, 2 * Math.PI - aAngle, l, out x, out y);
            p.x = x;
            p.y = y;
            p.点名 = pName;
            return p;
        }
        public Point OBranchLead(Point A, Point B, Point P, double aAngle, double l)
        {
            double x, y;
            // In-place form of the reverse extension, changing the caller's P object.
            simpleSurveyCompute.BranchLead(true, A.x, A.y, TwoPointAzimuthAngle(A, B), 0d, 2 * Math.PI - aAngle, l, out x, out y);
            P.x = x;
            P.y = y;
            return P;
        }
        public Point OBranchLead()
        {
            return OBranchLead(A, B, P, 前视方向, 前视边);
        }
        /// <summary>
        /// 前方交会公式
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="aAngle"></param>
        /// <param name="bAngle"></param>
        /// <returns></returns>
        public Point ForwardIntersectionPxy(string pName, Point A, Point B, double aAngle, double bAngle)
        {
            double x, y;
            Point p = new Point();
            // Hands both stations and their triangle angles to SimpleSurveyCompute.Pxy and returns
            // a new named point.
            simpleSurveyCompute.Pxy(true, A.x, A.y, aAngle, B.x, B.y, bAngle, out x, out y);
            p.x = x;
            p.y = y;
            p.点名 = pName;
            return p;
        }
        public Point ForwardIntersectionPxy(Point A, Point B, Point P, double aAngle, double bAngle)
        {
            double x, y;
            // Same intersection, written into the P passed in.
            simpleSurveyCompute.Pxy(true, A.x, A.y, aAngle, B.x, B.y, bAngle, out x, out y);
            P.x = x;
            P.y = y;
            return P;
        }
        public Point ForwardIntersectionPxy()
        {
            return ForwardIntersectionPxy(A, B, P, 前视方向, 到前视方向);
        }

        /// <summary>
        /// 求两点的方位角
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public double TwoPointAzimuthAngle(Point A, Point B)
        {
            // AzimuthAngle receives the x difference first and the y difference second, taken from
            // A toward B.
            double t = simpleSurveyCompute.AzimuthAngle(B.x - A.x, B.y - A.y);
            return t;
        }

        /// <summary>
        /// 求A点到B点的距离
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public double Sab(Point A, Point B)
        {
            double d = simpleSurveyCompute.TwoPointDistance(A.x, A.y, B.x, B.y);
            return d;
        }

        /// <summary>
        /// 前方交会（不检查条件是否满足）
        /// </summary>
        /// <param name="a">a点</param>
        /// <param name="af">a点的方向值</param>
        /// <param name="b">b点</param>
        /// <param name="bf">b点的方向值</param>
        /// <param name="c">c点</param>
        /// <param name="cf"></param>
        /// <returns></returns>
        public Point Pxy(Point a, double af, Point b, double bf, Point c, double cf)
        {
            Point p = simpleSurveyCompute.Pxy(a, af, b, bf, c, cf);
            return p;
        }

        /// <summary>
        /// Distance-only intersection through Pxy1. Unlike 左右边交会, it returns its own result and
        /// leaves the field P untouched.
        /// </summary>
        public Point Pxy(Point a, Point b, double l, double r)
        {
            Point p = simpleSurveyCompute.Pxy1(a, b, l, r);
            return p;
        }

        /// <summary>
        /// 角度交会检查，是否可化为前方交会
        /// A点，B点，C点，已知方向角AC，到未知点的方向AP,计算求得，所求三角形的角；
        /// 返回： BOOL型，是否可化为前方交会
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Bx"></param>
        /// <param name="By"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 可化为前方交会(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double AC, double AP, ref double a)
        {
            // AC and AP are degree-minute-second readings converted with DpMSToRadin, while the
            // azimuths are already in radians. c is the angle at A between AB and AC, moved into
            // [0, 2π). The turned angle AP − AC is subtracted, and the result is wrapped and then
            // folded into [0, π]; a fold returns false. Example: c = 0.6 and AP − AC = 0.2 give a
            // = 0.4 and true. With AP − AC = 1.0 instead, a = −0.4, wraps to 5.8832 and folds to
            // 0.4, returning false.
            bool b = true;
            double c = 0, AB方位角, AC方位角;

            AB方位角 = simpleSurveyCompute.AzimuthAngle(Ax, Ay, Bx, By);
            AC方位角 = simpleSurveyCompute.AzimuthAngle(Ax, Ay, Cx, Cy);
            c = AB方位角 - AC方位角;
            if (c < 0)
            { c += 6.283185307179586; }
            a = c - simpleSurveyCompute.DpMSToRadin(AP) + simpleSurveyCompute.DpMSToRadin(AC);
            if (a < 0)
            { a += 6.283185307179586; }
            if (a > 6.283185307179586)
            { a -= 6.283185307179586; }
            if (a > Math.PI)
            {
                a = 6.283185307179586 - a;
                b = false;
            }

            return b;
        }

        /// <summary>
        /// 四点交会检查与计算
        /// A点，B点，C点，D点，方向角AC，方向角AP，方向角BD，方向角BP，求得夹角。
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="D"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="BD"></param>
        /// <param name="BP"></param>
        /// <param name="左角"></param>
        /// <param name="右角"></param>
        /// <returns></returns>
        public bool 四点交会(Point A, Point B, Point C, Point D, double AC, double AP, double BD, double BP, ref double 左角, ref double 右角)
        {
            bool b判断三角形左点;
            double 待指数 = 0;

            // The A-side angle is folded into [0, π], and the flag picks which slot it fills. The
            // B-side angle is taken exactly as 求三角形右角 or 求三角形左角 returns it, without that folding.
            // Both helpers overwrite 前视方向, and the A-side check can show a message box.
            b判断三角形左点 = 判断三角形左点(A, B, C, AC, AP, ref 待指数);
            if (b判断三角形左点)
            {
                左角 = 待指数;
                右角 = 求三角形右角(B, A, D, BD, BP);

                return true;
            }
            else
            {
                右角 = 待指数;
                左角 = 求三角形左角(B, A, D, BD, BP);
                return false;
            }
        }
        /// <summary>
        /// 返回 double型数组 该数组共三项，第一项为左角的值；第二项为右角的值；第三项为1表示是三角形左点，否则为0。
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="D"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="BD"></param>
        /// <param name="BP"></param>
        /// <returns></returns>
        public double[] 四点交会(Point A, Point B, Point C, Point D, double AC, double AP, double BD, double BP)
        {
            // Packs the results of the ref overload: item 0 is the left angle, item 1 the right
            // angle, and item 2 is 1 or 0 for the flag.
            double[] d = new double[3];
            double a = 0, b = 0;// 角A=左角 角B=右角
            bool c;

            c = 四点交会(A, B, C, D, AC, AP, BD, BP, ref a, ref b);
            d[0] = a;
            d[1] = b;
            d[2] = (c ? 1 : 0) * 1d;

            return d;
        }
        /// <summary>
        /// 判断三角形左点，左角不在0到180°之间时化到此范围内
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Bx"></param>
        /// <param name="By"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 判断三角形左点0(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double AC, double AP, ref double a)
        {
            // Folds the left angle into [0, π] without any message. For example, −0.5 becomes
            // 5.7832 and then 0.5, returning false, and 4.0 becomes 2.2832, returning false.
            bool b = true;

            a = 求三角形左角(Ax, Ay, Bx, By, Cx, Cy, AC, AP);
            if (a < 0 || a > Math.PI)
            {
                b = false;
                if (a < 0)
                { a += 6.283185307179586; }
                if (a > Math.PI)
                { a = 6.283185307179586 - a; }
            }
            return b;
        }
        /// <summary>
        /// 判断三角形左点
        /// 根据A点，B点，C点，已知方向角AC，到未知点的方向AP,计算求得，三角形的左角
        /// 返回： BOOL型，是否为左点
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Bx"></param>
        /// <param name="By"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 判断三角形左点(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double AC, double AP, ref double a)
        {
            bool b = true;

            // A negative angle shows a message and is negated. An angle above π is folded to 2π −
            // a. Both cases return false. The negative case returns at once, so an input below −π,
            // such as −4, comes back as 4, which is still above π.
            a = 求三角形左角(Ax, Ay, Bx, By, Cx, Cy, AC, AP);
            if (a < 0)
            {
                MessageBox.Show("判断A点坐标");
                a = -a;
                return false;
            }
            if (a > Math.PI)
            {
                a = 6.283185307179586 - a;
                return false;
            }
            return b;
        }
        /// <summary>
        /// 判断三角形左点bak
        /// 根据A点，B点，C点，已知方向角AC，到未知点的方向AP,计算求得，三角形的左角
        /// 返回： BOOL型，是否为左点
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Bx"></param>
        /// <param name="By"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 判断三角形左点bak(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double AC, double AP, ref double a)
        {
            bool b = true;

            // Only the negative case is handled here, so an angle above π is returned as it is,
            // with true.
            a = 求三角形左角(Ax, Ay, Bx, By, Cx, Cy, AC, AP);
            if (a < 0)
            {
                a = -a;
                return false;
            }
            return b;
        }
        /// <summary>
        /// 判断三角形左点
        /// 根据A点，B点，C点，已知方向角AC，到未知点的方向AP,计算求得，三角形的左角
        /// 返回： BOOL型，是否为左点
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a">返回三角形的左角</param>
        /// <returns></returns>
        public bool 判断三角形左点(Point A, Point B, Point C, double AC, double AP, ref double a)
        {
            bool b = 判断三角形左点(A.x, A.y, B.x, B.y, C.x, C.y, AC, AP, ref a);
            return b;
        }

        /// <summary>
        /// 求三角形左角
        /// 根据A点，B点，C点，已知方向角AC，到未知点的方向AP,计算求得，三角形的左角，结果同时存入前视方向
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Bx"></param>
        /// <param name="By"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <returns></returns>
        public double 求三角形左角(double Ax, double Ay, double Bx, double By, double Cx, double Cy, double AC, double AP)
        {
            double AB方位角, AP方位角;

            // The left angle is the AB azimuth minus the reconstructed AP azimuth, and it is not
            // normalized, so it can be negative or above π. The result is also stored in 前视方向,
            // which changes the value later Pxy calls use.
            AB方位角 = simpleSurveyCompute.AzimuthAngle(Ax, Ay, Bx, By);
            AP方位角 = 求支导线方位角(Ax, Ay, Cx, Cy, AC, AP);
            前视方向 = AB方位角 - AP方位角;
            return 前视方向;
        }
        public double 求三角形左角(Point A, Point B, Point C, double AC, double AP)
        {
            double a = 求三角形左角(A.x, A.y, B.x, B.y, C.x, C.y, AC, AP);
            return a;
        }
        public double 求三角形右角(Point B, Point A, Point D, double BD, double BP)
        {
            // Runs the left-angle calculation with B as the station and A as the far point, then
            // negates it. Through 求三角形左角 it also overwrites 前视方向.
            double left = 求三角形左角(B, A, D, BD, BP);
            double right = -left;
            return right;
        }
        /// <summary>
        /// 求支导线方位角 用于判断三角形左点 求左角
        /// </summary>
        /// <param name="Ax"></param>
        /// <param name="Ay"></param>
        /// <param name="Cx"></param>
        /// <param name="Cy"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <returns></returns>
        public double 求支导线方位角(double Ax, double Ay, double Cx, double Cy, double AC, double AP)
        {
            double CA方位角, x, y;

            // Rebuilds the azimuth A→P. Reversing C→A by π gives A→C, and turning that by AP − AC
            // (wrapped into [0, 2π)) gives A→P. The readings are radians here, with no DMS
            // conversion. Example: CA = 1.0, AC = 0.3, AP = 0.8 give y = 0.5 and x = 1.5, which is
            // raised to 4.6416. With CA = 3.0, x = 3.5 drops to 0.3584. An x of exactly π is left
            // unchanged.
            CA方位角 = simpleSurveyCompute.AzimuthAngle(Cx, Cy, Ax, Ay);
            y = AP - AC;

            if (y < 0)
            {
                y += 6.283185307179586;
            }

            x = CA方位角 + y;

            if (x > Math.PI)
            {
                x -= Math.PI;
            }
            else
            {
                if (x < Math.PI)
                {
                    x += Math.PI;
                }
            }

            // After the ±π step, x can still exceed 2π when CA and y are both large. For example,
            // 6 + 6 − π ≈ 8.858 wraps to about 2.575.
            if (x > 6.283185307179586)
            {
                x -= 6.283185307179586;
            }

            return x;
        }
        public double 求支导线方位角(Point A, Point B, Point C, double AC, double AP)
        {
            double a = 求支导线方位角(A.x, A.y, C.x, C.y, AC, AP);
            return a;
        }
        /// <summary>
        /// 可化为前方交会
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="到已知点方向"></param>
        /// <param name="到未知点方向"></param>
        /// <param name="所求三角形的角"></param>
        /// <returns></returns>
        public bool 可化为前方交会(Point A, Point B, Point C, double 到已知点方向, double 到未知点方向, ref double 所求三角形的角)
        {
            bool b;

            b = 可化为前方交会(A.x, A.y, B.x, B.y, C.x, C.y, 到已知点方向, 到未知点方向, ref 所求三角形的角);
            return b;
        }
        /// <summary>
        /// 四点交会计算
        /// A点，B点，C点，D点，方向角AC，方向角AP，方向角BD，方向角BP，求实测坐标P
        /// </summary>
        /// <param name="设站点A"></param>
        /// <param name="后视点C"></param>
        /// <param name="后视方向AC"></param>
        /// <param name="前视方向AP"></param>
        /// <param name="设站点B"></param>
        /// <param name="后视点D"></param>
        /// <param name="后视方向BD"></param>
        /// <param name="前视方向BP"></param>
        /// <param name="未知点P"></param>
        public void 四点交会计算(Point 设站点A, Point 后视点C, double 后视方向AC, double 前视方向AP, Point 设站点B, Point 后视点D, double 后视方向BD, double 前视方向BP, Point 未知点P)
        {
            // Only x and y are copied, so 未知点P keeps its own name and any other data.
            Point p计算点;

            p计算点 = 四点交会计算(设站点A, 后视点C, 后视方向AC, 前视方向AP, 设站点B, 后视点D, 后视方向BD, 前视方向BP);
            未知点P.x = p计算点.x;
            未知点P.y = p计算点.y;
        }
        /// <summary>
        /// 返回点 P 点（观测方向为度分秒）
        /// </summary>
        /// <param name="设站点A"></param>
        /// <param name="后视点C"></param>
        /// <param name="后视方向AC"></param>
        /// <param name="前视方向AP"></param>
        /// <param name="设站点B"></param>
        /// <param name="后视点D"></param>
        /// <param name="后视方向BD"></param>
        /// <param name="前视方向BP"></param>
        /// <returns></returns>
        public Point 四点交会计算(Point 设站点A, Point 后视点C, double 后视方向AC, double 前视方向AP, Point 设站点B, Point 后视点D, double 后视方向BD, double 前视方向BP)
        {
            double sA, sB, A, B, p, q, b, c, l;
            Point point;

            // These are the azimuths between each backsight point and its station, as
            // AzimuthAngle(Point, Point) returns them. The turned angles below are added to them.
            sA = simpleSurveyCompute.AzimuthAngle(后视点C, 设站点A);
            sB = simpleSurveyCompute.AzimuthAngle(后视点D, 设站点B);

            // The readings are in degree-minute-second form, so they are subtracted with the DMS
            // helpers. A negative difference gets a full 360 added in DMS units.
            A = simpleSurveyCompute.度分秒角度减法(前视方向AP, 后视方向AC, 2);
            if (A < 0)
            {
                A = simpleSurveyCompute.度分秒角度加法(A, 360, 2);
            }

            B = simpleSurveyCompute.度分秒角度减法(前视方向BP, 后视方向BD, 2);
            if (B < 0)
            {
                B = simpleSurveyCompute.度分秒角度加法(B, 360, 2);
            }

            // Converts the turned angle to radians, adds it and shifts by half a turn to get the
            // line direction p from A. The same steps give q from B.
            p = sA + simpleSurveyCompute.DpMSToRadin(A);
            if (p >= Math.PI)
            {
                p -= Math.PI;
            }
            else
            {
                p += Math.PI;
            }

            q = sB + simpleSurveyCompute.DpMSToRadin(B);
            if (q >= Math.PI)
            {
                q -= Math.PI;
            }
            else
            {
                q += Math.PI;
            }

            // Intersects the line through A with direction p and the line through B with direction
            // q. The denominator b equals sin(p − q), and l is the distance from B along q.
            // Example: A = (0,0), B = (10,0), p = π/4, q = 3π/4 give c ≈ −7.071, b = −1, l ≈
            // 7.071, so P = (5,5). Parallel lines give b = 0, and the division yields infinity or
            // NaN.
            c = Math.Sin(p) * (设站点A.x - 设站点B.x) - Math.Cos(p) * (设站点A.y - 设站点B.y);
            b = Math.Sin(p) * Math.Cos(q) - Math.Cos(p) * Math.Sin(q);
            l = c / b;

            point = new Point(设站点B.x + l * Math.Cos(q), 设站点B.y + l * Math.Sin(q));
            return point;
        }
        /// <summary>
        /// 简易前方交会求P计算（观测方向为弧度）
        /// A点，B点，C点，D点，方向角AC，方向角AP，方向角BD，方向角BP，求实测坐标P
        /// </summary>
        /// <param name="设站点A"></param>
        /// <param name="后视点C"></param>
        /// <param name="后视方向AC"></param>
        /// <param name="前视方向AP"></param>
        /// <param name="设站点B"></param>
        /// <param name="后视点D"></param>
        /// <param name="后视方向BD"></param>
        /// <param name="前视方向BP"></param>
        /// <returns></returns>
        public Point 四点交会0(Point 设站点A, Point 后视点C, double 后视方向AC, double 前视方向AP, Point 设站点B, Point 后视点D, double 后视方向BD, double 前视方向BP)
        {
            double sA, sB, A, B, b, c, p, q, l;
            Point p计算点0;

            sA = simpleSurveyCompute.AzimuthAngle(后视点C, 设站点A);
            sB = simpleSurveyCompute.AzimuthAngle(后视点D, 设站点B);

            // Same intersection as 四点交会计算, but the readings are already in radians, so a plain
            // subtraction and a 2π wrap replace the DMS helpers.
            A = 前视方向AP - 后视方向AC;
            if (A < 0)
            {
                A += 6.283185307179586;
            }
            B = 前视方向BP - 后视方向BD;
            if (B < 0)
            {
                B += 6.283185307179586;
            }

            p = sA + A;
            if (p >= Math.PI) { p -= Math.PI; }
            else { p += Math.PI; }

            q = sB + B;
            if (q >= Math.PI) { q -= Math.PI; }
            else { q += Math.PI; }

            c = Math.Sin(p) * (设站点A.x - 设站点B.x) - Math.Cos(p) * (设站点A.y - 设站点B.y);
            b = Math.Sin(p) * Math.Cos(q) - Math.Cos(p) * Math.Sin(q);
            l = c / b;

            p计算点0 = new Point(设站点B.x + l * Math.Cos(q), 设站点B.y + l * Math.Sin(q));
            return p计算点0;
        }

        /// <summary>
        /// 求三角形一边
        /// 根据a边，角ja，b边，求出c1、c2
        /// </summary>
        /// <param name="a"></param>
        /// <param name="ja"></param>
        /// <param name="b"></param>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        /// <returns></returns>
        public double 求三角形一边(double a, double ja, double b, ref double c1, ref double c2)
        {
            double c, x;

            // Solves the triangle for the third side c from side a, the angle ja opposite it and
            // side b, using the two roots b·cos(ja) ± √(a² − b²·sin²(ja)). Example: a = 5, b = 4,
            // ja = π/2 give c1 = 3 and c2 = −3; a negative root means only one triangle exists.
            // When a < b·sin(ja), both roots are NaN. The return value is always 0, and the
            // results come back through the ref parameters.
            c = Math.Sqrt(a * a - b * b * Math.Sin(ja) * Math.Sin(ja));
            x = b * Math.Cos(ja);
            c1 = x + c;
            c2 = x - c;
            return 0d;
        }

        /// <summary>
        /// 角边交会
        /// </summary>
        /// <param name="A">A点</param>
        /// <param name="B">B点</param>
        /// <param name="C">C点</param>
        /// <param name="AC">方向角AC</param>
        /// <param name="AP">方向角AP</param>
        /// <param name="a">返回角A</param>
        /// <returns></returns>
        public bool 角边交会0(Point A, Point B, Point C, double AC, double AP, ref double a)
        {
            double t1, t2, t4, t5;
            // t5 is the angle at A from AB to AC, and t4 is the turned reading AC − AP, both
            // wrapped into [0, 2π). Their difference is folded like a left angle, and any folding
            // returns false. Example: t5 = 0.4 and t4 = 1.0 give a = 0.6 and true.
            t2 = simpleSurveyCompute.AzimuthAngle(A, C);
            t1 = simpleSurveyCompute.AzimuthAngle(A, B);
            t5 = t2 - t1;
            if (t5 < 0) { t5 += 6.283185307179586; }
            t4 = AC - AP;
            if (t4 < 0) { t4 += 6.283185307179586; }

            a = t4 - t5;

            if (a < 0)
            {
                a = -a;
                return false;
            }

            if (a > Math.PI)
            {
                a = 6.283185307179586 - a;
                return false;
            }

            return true;
        }
        /// <summary>
        /// 角边交会
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 角边交会1(Point A, Point B, Point C, double AC, double AP, ref double a)
        {
            double t2, t3, tf;

            // Unlike 角边交会0, neither part is wrapped first, and a value above 2π only has 2π
            // removed while still returning true. Example: AP − AC = 0.5 and t2 − t3 = 0.3 give a
            // ≈ 5.4832 and true.
            t2 = simpleSurveyCompute.AzimuthAngle(A, C);
            t3 = simpleSurveyCompute.AzimuthAngle(A, B);
            tf = AP - AC;
            a = 6.283185307179586 - tf - (t2 - t3);

            if (a < 0)
            {
                a = -a;
                return false;
            }
            if (a > 6.283185307179586)
            {
                a -= 6.283185307179586;
            }

            return true;
        }
        /// <summary>
        /// 角边交会
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 角边交会11(Point A, Point B, Point C, double AC, double AP, ref double a)
        {
            double t2, t3, tf;

            // Same formula as 角边交会1, but an angle above π is folded to 2π − a and returns false.
            // The example values there give 0.8 and false.
            t2 = simpleSurveyCompute.AzimuthAngle(A, C);
            t3 = simpleSurveyCompute.AzimuthAngle(A, B);
            tf = AP - AC;
            a = 6.283185307179586 - tf - (t2 - t3);

            if (a < 0)
            {
                a = -a;
                return false;
            }

            if (a > Math.PI)
            {
                a = 6.283185307179586 - a;
                return false;
            }

            return true;
        }
        /// <summary>
        /// 角边交会,外交法
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="AC"></param>
        /// <param name="AP"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool 外角交会(Point A, Point B, Point C, double AC, double AP, ref double a)
        {
            // Both parts are wrapped into [0, 2π), so 2π − t4 − t5 lies in (−2π, 2π], and a single
            // 2π correction brings it into range before the fold to [0, π]. Example: t5 = 0.3 and
            // t4 = 0.5 give 5.4832, which folds to 0.8 and returns false.
            double t1, t2, t4, t5;

            //求出其它方向
            t1 = simpleSurveyCompute.AzimuthAngle(A, C);
            t2 = simpleSurveyCompute.AzimuthAngle(A, B);
            t5 = t1 - t2;
            if (t5 < 0)
            {
                t5 += 6.283185307179586;
            }

            t4 = AP - AC;
            if (t4 < 0)
            {
                t4 += 6.283185307179586;
            }

            a = 6.283185307179586 - t4 - t5;

            if (a < 0)
            {
                a += 6.283185307179586;
            }
            else
            {
                if (a > 6.283185307179586)
                {
                    a -= 6.283185307179586;
                }
            }

            if (a > Math.PI)
            {
                a = 6.283185307179586 - a;
                return false;
            }

            return true;
        }
    }
}
