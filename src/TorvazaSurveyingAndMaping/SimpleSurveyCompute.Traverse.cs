/*
 * Reads space-separated point files into lists of Point and performs station-based survey
 * calculations: azimuth propagation, branch traverse legs with optional trigonometric heights,
 * angular forward intersection and two-distance intersection. Angles arrive either as radians or
 * as degree-minute-second values that DpMSToRadin turns into radians. Computed azimuths go back
 * out through RadinToDpMS. The bool isRadian/isAadian flag on several overloads picks which path
 * is used. Most overloads only derive a missing input, such as a backsight azimuth from two
 * coordinates, and then delegate to a core BranchLead or Pxy, so they return those cores' array
 * layouts.
 */
using Torvaza.TorvazaSurveyingAndMaping;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 简单测量计算类
    /// </summary>
    public partial class SimpleSurveyCompute
    {
        #region 程序员实用函数和过程

        #region 读数据文件返回点集

        /// <summary>
        /// 读数据文件并返回点集
        /// </summary>
        /// <param name="数据文件路径"></param>
        /// <param name="数据文件格式">输零或不输零</param>
        /// <returns></returns>
        public static List<Point> 读数据文件返回点集(string 数据文件路径, string 数据文件格式)
        {
            List<Point> 点集 = new List<Point>();
            //读取文件
            int fieldNumber = TorvazaSys.字段数(数据文件路径);
            //文件流
            StreamReader streamReader = new StreamReader(数据文件路径);
            //一行一行读数据
            string[] lineData = File.ReadAllLines(数据文件路径, Encoding.Default);
            //数据行空格不统一，这里统一一下
            TorvazaSys.单空格分隔行数据(TorvazaSys.分隔符, lineData);
            //添加到点集
            Point point = new Point();
            // pintNumber advances only for points parsed in the numbered layout, so skipped blank
            // lines leave no gaps in the generated names.
            int pintNumber = 0;
            foreach (string s in lineData)
            {
                // Lines that are empty or all whitespace after the normalizing step are skipped
                // and produce no point.
                if (s.Trim() == "")
                    continue;
                point = new Point();
                // 根据空格分开的字段数来判断点名的存在
                string[] field = s.Split(' ');
                // The field count is taken from the whole file before any line is parsed, and this
                // branch wins whenever the format is 输零 or that count is 3, whatever format was
                // asked for. Names are then the running count 1, 2, 3 and fields 0 to 2 fill x, y
                // and h. Splitting on one space relies on the earlier normalizing step.
                if (数据文件格式 == "输零" || fieldNumber == 3 )
                {
                    pintNumber++;
                    point.点名 = pintNumber.ToString();
                    point.x = Convert.ToDouble( field[0]);
                    point.y = Convert.ToDouble(field[1]);
                    point.h = Convert.ToDouble(field[2]);
                }
                else if (数据文件格式 == "不输零" || fieldNumber == 4)
                {
                    point.点名 = field[0];
                    point.x = Convert.ToDouble(field[1]);
                    point.y = Convert.ToDouble(field[2]);
                    point.h = Convert.ToDouble(field[3]);
                }
                // If neither branch matches (another format string and a field count other than 3
                // or 4), the point is still added with its default values.
                点集.Add(point);
            }
            return 点集;

        }
        /// <summary>
        /// 读数据文件并返回点集，重载，默认为不输零
        /// </summary>
        /// <param name="数据文件路径"></param>
        /// <returns></returns>
        public static List<Point> 读数据文件返回点集(string 数据文件路径)
        {
            // Always asks for the named layout 不输零, but a file whose field count is 3 is still
            // read with numbered names.
            List<Point> 点集 = 读数据文件返回点集(数据文件路径, "不输零");
            return 点集;

        }
        /// <summary>
        /// 读数据文件并返回点集，重载，输零
        /// </summary>
        /// <param name="数据文件路径"></param>
        /// <param name="输零"></param>
        /// <returns></returns>
        public static List<Point> 读数据文件返回点集(string 数据文件路径, int 输零)
        {
            // The int argument's value is ignored; every call to this overload asks for 输零, the
            // numbered naming.
            List<Point> 点集 = 读数据文件返回点集(数据文件路径, "输零");
            return 点集;

        }

        #endregion

        #endregion

        #region 方位角
        /// <summary>
        /// <para>推算方位角</para>
        /// <para>前视方位角=后视方位角+左角±180o</para>
        /// <para>左角在以后视方向为零度的左侧，右侧360了（-360+左角）</para>
        /// </summary>
        /// <param name="方位角">后视方位角</param>
        /// <param name="左角"></param>
        /// <returns>前视方位角</returns>
        public double 推算方位角(double 方位角, double 左角)
        {
            // Example in radians: a back azimuth of 1.0 plus a left angle of 4.0 gives 5.0, which
            // is at least π and so becomes 5.0 − π ≈ 1.858. A sum of 0.5 + 1.0 = 1.5 is below π
            // and becomes 1.5 + π ≈ 4.642.
            double a = 方位角 + 左角;//前视方位角
            // A single wrap brings the sum into [0, 2π) only when it lies between −2π and 4π.
            if (a < 0)
                a = a + 2 * Math.PI;
            else if (a >= 2 * Math.PI)
                a = a - 2 * Math.PI;
            // This is the ±180° of the summary formula; choosing the sign by comparing with π
            // keeps the result in [0, 2π).
            if (a >= Math.PI)
                a = a - Math.PI;
            else if (a < Math.PI)
                a = a + Math.PI;
            return a;
        }
        #endregion

        #region 支导线

        /// <summary>
        /// 支导线
        /// </summary>
        /// <param name="isRadian">前视方位角，为ture表示弧度，值为0.00</param>
        /// <param name="stationNx">站点Nx</param>
        /// <param name="stationEy">站点Ey</param>
        /// <param name="backsightAzimuthAngle">后视方位角</param>
        /// <param name="backsightLevelAngle">后视水平角</param>
        /// <param name="frontLevelAngle">左角水平角</param>
        /// <param name="frontLevelDistance">水平距离</param>
        /// <param name="frontNx">返回前视点Nx</param>
        /// <param name="frontEy">返回前视点的Ey</param>
        /// <returns></returns>
        public double[] BranchLead(bool isRadian, double stationNx, double stationEy, double backsightAzimuthAngle, double backsightLevelAngle, double frontLevelAngle, double frontLevelDistance, out double frontNx, out double frontEy)
        {
            // Unlike 推算方位角, no ±π is applied here: the forward azimuth is the backsight azimuth
            // plus the turned angle, which is the front reading minus the backsight reading.
            double frontAzimuthAngle;//   前视方位角
            double dy;//   前视点到设站点的Nx
            double dx;//   前视点到设站点的Ey
            double[] result;       //返回值
            if (!isRadian)
            {
                //计算推算方位角
                //前视方位角=后视方位角+左角
                frontAzimuthAngle = DpMSToRadin(backsightAzimuthAngle) + DpMSToRadin(frontLevelAngle) - DpMSToRadin(backsightLevelAngle);
            }
            else
            {
                // On the radian path all three angles are combined as given, without conversion.
                frontAzimuthAngle = backsightAzimuthAngle + frontLevelAngle - backsightLevelAngle;
            }
            // As in 推算方位角, one wrap only; a combination within one turn of [0, 2π) ends up inside
            // it.
            if (frontAzimuthAngle < 0)
                frontAzimuthAngle = frontAzimuthAngle + 2 * Math.PI;
            else if (frontAzimuthAngle >= 2 * Math.PI)
                frontAzimuthAngle = frontAzimuthAngle - 2 * Math.PI;

            // The cosine part dy is added to Nx and the sine part dx to Ey. Example: backsight
            // azimuth 0, backsight reading 0, front reading π/2 and distance 100 give azimuth π/2,
            // so dy ≈ 0, dx = 100, and frontEy grows by 100.
            dy = frontLevelDistance * Math.Cos(frontAzimuthAngle);
            dx = frontLevelDistance * Math.Sin(frontAzimuthAngle);
            frontNx = stationNx + dy;
            frontEy = stationEy + dx;
            // The returned layout is [Nx increment, Ey increment, forward azimuth in RadinToDpMS
            // form parsed back to double]; the coordinates themselves leave through the out
            // parameters.
            result = new double[3] { dy, dx, Convert.ToDouble(RadinToDpMS(frontAzimuthAngle, 4)) };
            return result;      //返回为前视方位角
        }

        /// <summary>
        /// 支导线计算，返回支导线点的Nx，Ey.H
        /// </summary>
        /// <param name="设站Nx"></param>
        /// <param name="设站Ey"></param>
        /// <param name="设站H"></param>
        /// <param name="前视方位角">度分秒</param>
        /// <param name="前视平距"></param>
        /// <param name="设站到前视点的高差">正为上仰，负为俯视（设站高度-照准高度）</param>
        /// <returns></returns>
        public double[] 简单支导线(double 设站Nx, double 设站Ey, double 设站H, double 前视方位角, double 前视平距, double 设站到前视点的高差)
        {
            double dx;
            double dy;
            double H;
            double[] result;       //返回值
            // Only the azimuth is converted; the distance is used as given, and the height
            // difference is added unchanged to the station height.
            前视方位角 = DpMSToRadin(前视方位角);//转成弧度制的方位角
            dx = 前视平距 * Math.Cos(前视方位角);
            dy = 前视平距 * Math.Sin(前视方位角);
            H = 设站H + 设站到前视点的高差;
            // Returns absolute values [Nx, Ey, H], whereas BranchLead returns increments.
            result = new double[] { 设站Nx + dx, 设站Ey + dy, H };
            return result;
        }
        /// <summary>
        /// 支导线计算，返回字符串表示
        /// </summary>
        /// <param name="设站Nx"></param>
        /// <param name="设站Ey"></param>
        /// <param name="设站H"></param>
        /// <param name="前视方位角">度分秒</param>
        /// <param name="前视平距"></param>
        /// <param name="设站到前视点的高差">正为上仰，负为俯视（设站高度-照准高度）</param>
        /// <returns></returns>
        public string 简单支导线1(double 设站Nx, double 设站Ey, double 设站H, double 前视方位角, double 前视平距, double 设站到前视点的高差)
        {
            double[] b = 简单支导线(设站Nx, 设站Ey, 设站H, 前视方位角, 前视平距, 设站到前视点的高差);
            // Concatenation formats each double with the current culture, so the decimal separator
            // in the text follows the machine's settings.
            string rs = b[0] + " " + b[1] + " " + b[2];
            return rs;
        }
        /// <summary>
        /// 支导线计算，重载，以点类型表示设站点，返回字符串表示
        /// </summary>
        /// <param name="设站点"></param>
        /// <param name="前视方位角"></param>
        /// <param name="前视平距"></param>
        /// <param name="设站到前视点的高差">正为上仰，负为俯视（设站高度-照准高度）</param>
        /// <returns></returns>
        public string 简单支导线1(Point 设站点, double 前视方位角, double 前视平距, double 设站到前视点的高差)
        {
            // The Point's x, y and h are passed as station Nx, Ey and H, in that order.
            string rs = 简单支导线1(设站点.x, 设站点.y, 设站点.h, 前视方位角, 前视平距, 设站到前视点的高差);
            return rs;
        }

        #endregion

        #region 方位角和距离计算
        //当已知后视点坐标和水平角（度分秒）计算前视方位角
        //stationNx='设站点Nx
        //stationEy='设站点Ey
        //设站点到后视点的Nx和EY根据上面两个坐标算
        //backsightLevelAngle='后视水平角（度分秒）
        //frontLevelAngle='前视水平角（度分秒）
        //frontLevelDistance='水平距离
        //frontNx='前视点Nx
        //frontEy='前视点Ey
        public double[] BranchLead(double stationNx, double stationEy, double backsightNx, double backsightEy, double backsightLevelAngle, double frontLevelAngle, double frontLevelDistance, out double frontNx, out double frontEy)
        {
            double dy;//后视点到设站点的Nx
            double dxdy;//后视点到设站点的EY
            double backsightAzimuthAngle;//后视方位角
            double[] result;       //返回值
            // Differences run from the station to the backsight point, so the azimuth derived from
            // them is that of the station-to-backsight line.
            dy = backsightNx - stationNx;
            dxdy = backsightEy - stationEy;
            backsightAzimuthAngle = AzimuthAngle(dy, dxdy);
            // The radian azimuth is put into RadinToDpMS form because the false path of the core
            // overload runs every angle, this one included, through DpMSToRadin.
            backsightAzimuthAngle = Convert.ToDouble(RadinToDpMS(backsightAzimuthAngle,4));
            result = BranchLead(false, stationNx, stationEy, backsightAzimuthAngle, backsightLevelAngle, frontLevelAngle, frontLevelDistance, out frontNx, out frontEy);
            return result;           //返回为前视方位角（度分秒）
        }

        //当已知方位角（度分秒）和水平角（度分秒）计算前视点的高程
        //stationNx、''stationEy、''站点坐标
        //stataionH、''stataion高程
        //''backsightAzimuthAngle、''后视方位角
        //''backsightLevelAngle、''后视水平角
        //''frontLevelAngle、''左角水平角
        //''frontLevelDistance、''左视平距
        //''frontVerticalAngle、''左角垂直角
        //''i、''i--反光镜中点纵轴至地面的高度
        //''v、''v--视准轴的纵轴所经地物（或斜面）至地面的高度
        //''kv、''k--大气垂直折光系数，测量规范上规定k=13
        //''frontNx、''左视点Nx
        //''frontEy、''左视点Ey
        //''frontH、''左视点高
        public double[] BranchLead(double stationNx, double stationEy, double stationH, double backsightAzimuthAngle, double backsightLevelAngle, double frontLevelAngle, double frontLevelDistance, double frontVerticalAngle, double i, double v, double kv, out double frontNx, out double frontEy, out double frontH)
        {
            double[] branchLead;
            double H;
            double H1;
            double[] result;
            // Coordinates and azimuth come from the degree-minute-second path of the core
            // BranchLead, so every horizontal angle here must be in that form.
            branchLead = BranchLead(false, stationNx, stationEy, backsightAzimuthAngle, backsightLevelAngle, frontLevelAngle, frontLevelDistance, out frontNx, out frontEy);
            result = new double[5];
            result[0] = branchLead[0];
            result[1] = branchLead[1];
            result[2] = branchLead[2];
            // AltitudeDifference receives the horizontal distance, the vertical angle and the
            // heights i and v; its value is the height difference before the correction below.
            H = AltitudeDifference(frontLevelDistance, frontVerticalAngle, i, v);//炼了改进版，带有指定角度找到高差
            // 6370 × 2000 = 12,740,000 = 2R with R = 6,370,000, so this is (1 − kv)·D²/2R in the
            // distance's units. Example: D = 1000 and kv = 0.13 give 0.87 × 1,000,000 / 12,740,000
            // ≈ 0.068. It grows with the square of the distance.
            H1 = (1 - kv) * (frontLevelDistance / 6370) * frontLevelDistance / 2000;//地球曲率与大气折光引起的高差修正数
            result[3] = H;
            result[4] = H1;
            // The result is [Nx increment, Ey increment, azimuth, height difference H, correction
            // H1]; frontH is the station height plus both of the last two.
            frontH = stationH + H + H1;
            return result;
        }
        //重载-已知后视点和水平角计算前视高程
        public double[] BranchLead(double stationNx, double stationEy, double stationH, double backsightNx, double backsightEy, double backsightLevelAngle, double frontLevelAngle, double frontLevelDistance, double frontVerticalAngle, double i, double v, double kv, out double frontNx, out double frontEy, out double frontH)
        {
            double[] branchLead;
            double dy;//后视点到设站点的Nx
            double dxdy;//后视点到设站点的EY
            double backsightAzimuthAngle;//后视方位角

            // Derives the station-to-backsight azimuth as the coordinate-only overload does, then
            // hands everything to the height overload, so the five-element layout is the same.
            dy = backsightNx - stationNx;
            dxdy = backsightEy - stationEy;
            backsightAzimuthAngle = AzimuthAngle(dy, dxdy);
            backsightAzimuthAngle = Convert.ToDouble(RadinToDpMS(backsightAzimuthAngle,4));  //返回值是azimuthAngle
            branchLead = BranchLead(stationNx, stationEy, stationH, backsightAzimuthAngle, backsightLevelAngle, frontLevelAngle, frontLevelDistance, frontVerticalAngle, i, v, kv, out frontNx, out frontEy, out frontH);
            return branchLead;
        }

        //重载-已知方位角计算前视高程
        public double[] BranchLead(bool isAadian, double stationNx, double stationEy, double stationH, double backsightAzimuthAngle, double backsightLevelAngle, double frontLevelAngle, double frontLevelDistance, double frontVerticalAngle, double i, double v, double kv, out double frontNx, out double frontEy, out double frontH)
        {
            double[] branchLead;
            double H;
            double H1;
            double[] result;
            // Same as the height overload above except that isAadian is forwarded, so in radian
            // mode the three horizontal angles are used unconverted; frontVerticalAngle always
            // goes to AltitudeDifference as given.
            branchLead = BranchLead(isAadian, stationNx, stationEy, backsightAzimuthAngle, backsightLevelAngle, frontLevelAngle, frontLevelDistance, out frontNx, out frontEy);
            result = new double[5];
            result[0] = branchLead[0];
            result[1] = branchLead[1];
            result[2] = branchLead[2];
            H = AltitudeDifference(frontLevelDistance, frontVerticalAngle, i, v);//炼了改进版，带有指定角度找到高差
            H1 = (1 - kv) * (frontLevelDistance / 6370) * frontLevelDistance / 2000;//地球曲率与大气折光引起的高差修正数
            result[3] = H;
            result[4] = H1;
            frontH = stationH + H + H1;
            return result;

        }

        //点交会法求计算点
        public void Pxy(double aNx, double aEy, double a, double bNx, double bEy, double b, out double pNx, out double pEy)
        {    //aNx、''A点Nx
             //aEy、''A点Ey
             //''a、''a--观测a角度的度分秒
             //''bNx、''B点Nx
             //''bEy、''B点Ey
             //''b、''b--观测b角度的度分秒
             //''p、''Pxy--计算点的Nx、Ey
            double n;
            // n and m are cotangents of the angles at A and B. In this cotangent forward
            // intersection each point's coordinates are weighted by the other point's cotangent.
            // The A→B differences enter with opposite signs in the two formulas, which fixes the
            // side of line A→B on which P falls, so swapping A and B mirrors the result.
            double m;
            n = 1 / Math.Tan(DpMSToRadin(a));
            m = 1 / Math.Tan(DpMSToRadin(b));
            // Example: A = (0, 0), B = (0, 100) and both angles 45° give n = m = 1, so pNx = (0 +
            // 0 + 100) / 2 = 50 and pEy = (0 + 100 − 0) / 2 = 50. When the two angles add up to
            // 180°, m + n is zero and the results are infinite or NaN.
            pNx = (aNx * m + bNx * n + (bEy - aEy)) / (m + n);
            pEy = (aEy * m + bEy * n - (bNx - aNx)) / (m + n);
        }


        /// <summary>
        /// Same formula as the overload above; isAadian true takes a and b as radians, false runs
        /// them through DpMSToRadin.
        /// </summary>
        public void Pxy(bool isAadian, double aNx, double aEy, double a, double bNx, double bEy, double b, out double pNx, out double pEy)
        {    //aNx、''A点Nx
             //aEy、''A点Ey
             //''a、''a--观测a角度的度分秒
             //''bNx、''B点Nx
             //''bEy、''B点Ey
             //''b、''b--观测b角度的度分秒
             //''p、''Pxy--计算点的Nx、Ey

            double n;
            double m;
            if (isAadian)
            {
                n = 1 / Math.Tan(a);
                m = 1 / Math.Tan(b);
            }
            else
            {
                n = 1 / Math.Tan(DpMSToRadin(a));
                m = 1 / Math.Tan(DpMSToRadin(b));
            }
            pNx = (aNx * m + bNx * n + (bEy - aEy)) / (m + n);
            pEy = (aEy * m + bEy * n - (bNx - aNx)) / (m + n);
        }
        //点交会法求计算点的高程
        public double[] Pxyh(double aNx, double aEy, double aH, double a, double verticalAngleA, double bNx, double bEy, double bH, double b, double verticalAngleB, double i, double v, double kv, out double pNx, out double pEy, out double pH)
        {
            /*用点交会法求计算点的高程
             aNx、A点Nx
             aEy、A点Ey
             aH、A点高程{必须是已知点的，要注意不要取到计算点高程，否则求的就不是准确值
             a、a--观测a角度的度分秒
             verticalAngleA、垂直角
             bNx、B点Nx
             bEy、B点Ey
             bH、B点高程{必须是已知点的，要注意不要取到计算点高程，否则求的就不是准确值
             b、b--观测b角度的度分秒
             verticalAngleB、垂直角
             i、i--使用i和v这是个二等高程
             v、v
             kv、大气垂直折光系数，测量规范上规定k=13
             pNx、''计算点的Nx
             pEy、''计算点的Ey
             pH、高程
             */
            double 高程A = 0;//由A点推算的计算点高程
            double 高程B = 0;//由B点推算的计算点高程
            int n = 0;
            double aBD;//a点距离Pxy(计算点Pxy)距离
            double bBD;//b点距离Pxy(计算点Pxy)距离
            double kA;//A点观测的地球曲率与大气折光改正
            double kB;//B点观测的地球曲率与大气折光改正
            double[] result;

            // Calls the degree-minute-second Pxy, so a and b must be in that form.
            Pxy(aNx, aEy, a, bNx, bEy, b, out pNx, out pEy);
            // Each leg's distance is measured to the intersected position, so both the corrections
            // and the height differences depend on that position.
            aBD = TwoPointDistance(pNx, pEy, aNx, aEy);
            bBD = TwoPointDistance(pNx, pEy, bNx, bEy);
            // Same (1 − kv)·D²/2R correction as in BranchLead, computed once for each leg.
            kA = (1 - kv) * (aBD / 6370) * aBD / 2000;//(1-k)*D^2/2R
            kB = (1 - kv) * (bBD / 6370) * bBD / 2000;
            // A leg's height is used when its vertical angle was observed (not zero), up or down;
            // an unobserved leg leaves its height 0 and the average is taken over the used legs.
            if (verticalAngleA != 0)
            {
                高程A = aH + AltitudeDifference(aBD, verticalAngleA, i, v) + kA;//计算出A点到计算点的高差，再求出计算点高程
                n++;
            }
            if (verticalAngleB != 0)
            {
                高程B = bH + AltitudeDifference(bBD, verticalAngleB, i, v) + kB;
                n++;
            }
            // n counts the legs with an observed vertical angle.
            pH = (高程A + 高程B) / n;
            // With both vertical angles zero, n stays 0 and the division yields NaN for pH. The
            // array is [height from A, height from B, their difference, kA, kB]; an unused leg's
            // height stays 0, so the difference compares the legs only when both were used.
            result = new double[] { 高程A, 高程B, 高程A - 高程B, kA, kB };
            return result;
        }
        /// <summary>
        /// 已知两点坐标与距离求计算点坐标
        /// </summary>
        /// <param name="aNx">已知点坐标与距离</param>
        /// <param name="aEy"></param>
        /// <param name="bNx"></param>
        /// <param name="bEy"></param>
        /// <param name="spa">a点到待定点的距离</param>
        /// <param name="spb">b点到待定点的距离</param>
        /// <param name="pNx"></param>
        /// <param name="pEy"></param>
        public void Pxy1(double aNx, double aEy, double bNx, double bEy, double spa, double spb, out double pNx, out double pEy)
        {/*已知已知点坐标与距离算计算点坐标
            aNx、aEy、 bNx、bEy、spa、spb、pNx、pEy:a,b--已知点坐标
            spa、a--到待定点的距离
            spb、b--到待定点的距离
            pNx、pEy--待定点坐标 */
            double ab;
            double a;
            double b;
            // ab is the base A–B; together with spa and spb it fixes the triangle whose angles
            // feed the angular intersection.
            ab = TwoPointDistance(aNx, aEy, bNx, bEy);
            // 余弦定理 is called twice with its first two arguments swapped, and each result goes
            // through RadinToDpMS because the Pxy called below runs its angles through
            // DpMSToRadin.
            b = 余弦定理(spb, spa, ab);
            b = Convert.ToDouble(RadinToDpMS(b,4));
            a = 余弦定理(spa, spb, ab);
            a = Convert.ToDouble(RadinToDpMS(a,4));
            // The value computed with spb first is passed as the angle at A, and the one computed
            // with spa first as the angle at B.
            Pxy(aNx, aEy, b, bNx, bEy, a, out pNx, out pEy);
        }
        /// <summary>
        /// Only x and y of the returned Point are filled; its name and h keep their default values.
        /// l pairs with a and r with b, as spa and spb do in Pxy1.
        /// </summary>
        public Point Pxy1(Point a, Point b, double l, double r)
        {
            Point p = new Point();
            //已知已知点坐标与距离算计算点坐标
            Pxy1(a.x, a.y, b.x, b.y, l, r, out p.x, out p.y);
            return p;
        }
        /// <summary>
        /// Same inputs as the Point overload of Pxy1, but solved directly by 两边交会1 instead of
        /// through angles; only x and y are set.
        /// </summary>
        public Point Pxy(Point a, Point b, double l, double r)
        {
            Point p = new Point();
            //已知已知点坐标与距离算计算点坐标
            两边交会1(a.x, a.y, b.x, b.y, l, r, out p.x, out p.y);
            return p;
        }
        //两边交会法求计算点
        public void 两边交会1(double xa, double ya, double xb, double yb, double l, double r, out double xp, out double yp)
        {//xa、xb、ya、yb、l、r、xp、yp:xa,ya--A点坐标xb,yb--B点坐标l--B到Pm的距离r--A到Pz的距离xp,yp--计算点坐标
            // A separate SimpleSurveyCompute instance is created only to call TwoPointDistance.
            SimpleSurveyCompute 计算;
            double af;
            double a;
            double H;
            double offset;
            计算 = new SimpleSurveyCompute();
            af = 计算.TwoPointDistance(xa, ya, xb, yb);
            // a is the fraction of AB, measured from A, at which the foot of P's perpendicular
            // lies; by this formula l is the distance from (xa, ya) and r the distance from (xb,
            // yb). H is the squared perpendicular height divided by af². If A and B coincide, af
            // is zero and both divisions are by zero.
            a = (l * l + af * af - r * r) / (2 * af * af);
            H = l * l / (af * af) - a * a;
            // A negative H means the two distances cannot meet across AB. P is then put at the
            // apex of the equilateral triangle on AB: a = 0.5 and offset = √0.75 ≈ 0.866.
            if (H < 0)
            {
                a = 0.5;
                H = 1 - a * a;
            }
            offset = Math.Sqrt(H);
            // The offset is applied along (yb − ya, −(xb − xa)), which is AB turned by a right
            // angle, so P always lands on the same side of A→B. Example: A = (0, 0), B = (10, 0),
            // l = 6 and r = 8 give a = 0.36, H = 0.2304, offset = 0.48 and P = (3.6, −4.8), which
            // is 6 from A and 8 from B.
            xp = xa + (xb - xa) * a + (yb - ya) * offset;
            yp = ya + (yb - ya) * a - (xb - xa) * offset;
        }
        #endregion

    }
}
