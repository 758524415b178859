/*
 * Converts points between a local a/b grid and global Nx/Ey coordinates with a four-parameter
 * similarity transform: scale k, rotation angle and origin Nx0/Ey0. AaBbToNxEy rotates, scales and
 * shifts a local point, and NxEyToAaBb reverses those steps, so with the same parameters the two
 * round-trip. ABToXY4Parameter derives the parameters as [k, angle, X0, Y0], either from two
 * matched points or by a least-squares fit over many. ArealCoordinates supplies that fit with
 * mean-centered points.
 */
using System;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 坐标转换
    /// </summary>
    public class CoordinateTransform
    {
        /// <summary>
        /// Supplies AzimuthAngle, from which both parameter fits derive the rotation angle.
        /// </summary>
        private SimpleSurveyCompute csc = new SimpleSurveyCompute();
        /// <summary>
        ///  通过Nx0，Ey0，α换算下路局任意里程ba点的xy坐标
        /// （Nx=x+x0，Ey=y+y0，x-下路局方向值，y-横坐标方向值，α--Nx轴（下路局方向）到AB线路方向的角度，ba点相对ab=ba点到ab的距离dy=0
        /// a-Nx轴方向dx，b-Ey轴方向dy，k-比例尺
        /// </summary>
        public void NxEyToAaBb(ref double a, ref double b, double Nx, double Ey, double k, double ABAzimuthAngle, double Nx0, double Ey0)
        {
            // d and c are the origin rotated into the a/b axes and divided by k. Example: k=2,
            // angle 0, origin (100, 50) gives c=50 and d=25, and (106, 58) maps to a=3, b=4.
            double d = -Nx0 * Math.Sin(ABAzimuthAngle) / k + Ey0 * Math.Cos(ABAzimuthAngle) / k;
            double c = Nx0 * Math.Cos(ABAzimuthAngle) / k + Ey0 * Math.Sin(ABAzimuthAngle) / k;
            a = -c + Nx * Math.Cos(ABAzimuthAngle) / k + Ey * Math.Sin(ABAzimuthAngle) / k;
            b = -d - Nx * Math.Sin(ABAzimuthAngle) / k + Ey * Math.Cos(ABAzimuthAngle) / k;
        }
        /// <summary>
        ///  通过Nx0，Ey0，α换算下路局任意里程ba点的xy坐标
        /// （Nx=x+x0，Ey=y+y0，x-下路局方向值，y-横坐标方向值，α--Nx轴（下路局方向）到AB线路方向的角度，ba点相对ab=ba点到ab的距离
        /// a-Nx轴方向dx，b-Ey轴方向dy，k-比例尺
        ///返回值 [a,b]
        /// </summary>
        public double[] NxEyToAaBb(double Nx, double Ey, double k, double ABAzimuthAngle, double Nx0, double Ey0)
        {
            double[] OutValue;
            double a, b, c, d;
           
            // If k is zero, double division yields infinity or NaN instead of throwing.
            c = Nx0 * Math.Cos(ABAzimuthAngle) / k + Ey0 * Math.Sin(ABAzimuthAngle) / k;
            d = -Nx0 * Math.Sin(ABAzimuthAngle) / k + Ey0 * Math.Cos(ABAzimuthAngle) / k;
            a = -c + Nx * Math.Cos(ABAzimuthAngle) / k + Ey * Math.Sin(ABAzimuthAngle) / k;
            b = -d - Nx * Math.Sin(ABAzimuthAngle) / k + Ey * Math.Cos(ABAzimuthAngle) / k;
            OutValue = new double[2];
            OutValue[0] = a;
            OutValue[1] = b;
            return OutValue;
        }
        /// <summary>
        /// 已知下路局方向Nx0，AB方向线上Ey0，(同一条路上的Ey0相同）斜路的ab坐标转换成为Nx，Ey
        /// </summary>
        public void AaBbToNxEy(ref double Nx, ref double Ey, double a, double b, double k, double ABAzimuthAngle, double Nx0, double Ey0)
        {
            // With k=2, angle 0 and origin (100, 50), the point (3, 4) maps to (106, 58), which
            // NxEyToAaBb maps back to (3, 4).
            Nx = Nx0 + k * Math.Cos(ABAzimuthAngle) * a - k * Math.Sin(ABAzimuthAngle) * b;
            Ey = Ey0 + k * Math.Sin(ABAzimuthAngle) * a + k * Math.Cos(ABAzimuthAngle) * b;
        }
        public double[] AaBbToNxEy(double a, double b, double k, double ABAzimuthAngle, double Nx0, double Ey0)
        {
            double[] OutValue;
            double Nx, Ey;
            Nx = Nx0 + k * Math.Cos(ABAzimuthAngle) * a - k * Math.Sin(ABAzimuthAngle) * b;
            Ey = Ey0 + k * Math.Sin(ABAzimuthAngle) * a + k * Math.Cos(ABAzimuthAngle) * b;
            OutValue = new double[2];
            OutValue[0] = Nx;
            OutValue[1] = Ey;
            return OutValue;
        }
        /// <summary>
        /// 坐标略数差方差最小法ABToXY4Parameter
        /// </summary>
        public double[] ABToXY4Parameter(double Nx1, double Ey1, double Nx2, double Ey2, double a1, double b1, double a2, double b2)
        {
            double[] OutValue;
            double dNx, dEy, X0, Y0, a, b, k, ABAzimuthAngle;
            dNx = Nx2 - Nx1;
            dEy = Ey2 - Ey1;
            a = a2 - a1;
            b = b2 - b1;
            // Scale is the ratio of segment lengths; a 10-unit global segment matched to a 5-unit
            // local one gives k=2. If the two local points coincide, the divisor is zero and k
            // becomes infinite or NaN.
            k = Math.Sqrt(dNx * dNx + dEy * dEy) / Math.Sqrt(a * a + b * b);
            ABAzimuthAngle = csc.AzimuthAngle(dNx, dEy) - csc.AzimuthAngle(a, b);
            // The origin comes from solving the forward transform at point 1, so point 1 maps
            // exactly.
            X0 = Nx1 - k * Math.Cos(ABAzimuthAngle) * a1 + k * Math.Sin(ABAzimuthAngle) * b1;
            Y0 = Ey1 - k * Math.Sin(ABAzimuthAngle) * a1 - k * Math.Cos(ABAzimuthAngle) * b1;
            OutValue = new double[4];
            OutValue[0] = k;
            OutValue[1] = ABAzimuthAngle;
            OutValue[2] = X0;
            OutValue[3] = Y0;
            return OutValue;
        }
        /// <summary>
        /// 两点坐标法求椭圆积分方程中xy（ab）先求区域坐标（平均值为坐标原点）
        /// </summary>
        /// <param name="x1">区域坐标x的值</param>
        /// <param name="y1">区域坐标y的值</param>
        public void ArealCoordinates(double[] x, double[] y, double[] x1, double[] y1, ref double xMean, ref double yMean)
        {
            // xMean and yMean are added to rather than reset, so they must start at zero. x1 and
            // y1 must be at least as long as x and y. An empty input gives a NaN mean.
            for (int i = 0; i < x.Length; i++)
            {
                xMean = xMean + x[i];
            }
            xMean = xMean / x.GetLength(0);
            for (int j = 0; j < x.GetLength(0); j++)
            {
                x1[j] = x[j] - xMean;
            }
            for (int i = 0; i < y.Length; i++)
            {
                yMean = yMean + y[i];
            }
            yMean = yMean / y.GetLength(0);
            for (int j = 0; j < y.GetLength(0); j++)
            {
                y1[j] = y[j] - yMean;
            }
        }
        /// <summary>
        /// 两点坐标法求椭圆积分方程中xy（ab）和比例尺（最小二乘法求均值）初始的XY坐标点是相对的，且XY比eg（1：2.3）k是一样的，α是一样的。
        /// (ba点是ab的投影到a上，ba点相对ab的a向距离为0，y)
        /// </summary>
        public double[] ABToXY4Parameter(double[] Nx, double[] Ey, double[] a, double[] b)//初始的XY坐标点是相对的，且XY比eg（1：5）k是一样的，α是倾斜角，y是平移值。
        {
            double aEyNx, aNxEy, aNxNx;
            double[] Nxx, Eyy, Nx0, Ey0, c;//Nxx，Eyy平移之后的ab坐标，Nx0，Ey0平移之后的源坐标
            double c0, c1, ABAzimuthAngle, k, X0, Y0, NxMean, EyMean, NxMean1, EyMean1;

            int nLen;
            c = new double[4];
            aEyNx = aNxEy = aNxNx = 0;
            // Arrays are sized from a but the loop runs over Nx, so all four inputs must have
            // equal length.
            nLen = a.GetLength(0);
            Nxx = new double[nLen];
            Eyy = new double[nLen];
            Nx0 = new double[nLen];
            Ey0 = new double[nLen];
            NxMean = EyMean = NxMean1 = EyMean1 = 0;
            // Centering makes Nxx and Eyy sum to zero, so the sums below are the same with raw or
            // centered Nx/Ey.
            ArealCoordinates(a, b, Nxx, Eyy, ref NxMean1, ref EyMean1);
            ArealCoordinates(Nx, Ey, Nx0, Ey0, ref NxMean, ref EyMean);
            for (int i = 0; i < Nx.GetLength(0); i++)
            {
                aNxEy = aNxEy + Nxx[i] * Nx[i] + Eyy[i] * Ey[i];
                aEyNx = aEyNx + Nxx[i] * Ey[i] - Eyy[i] * Nx[i];
                aNxNx = aNxNx + Nxx[i] * Nxx[i] + Eyy[i] * Eyy[i];
            }
            // c1 is k·cos and c0 is k·sin. Example: local (0,0),(2,0) matched to global
            // (10,10),(10,14) gives Nxx=[-1,1] and sums 0, 4 and 2, so c1=0, c0=2 and k=2. If all
            // local points coincide, aNxNx is zero.
            c1 = aNxEy / aNxNx;
            c0 = aEyNx / aNxNx;
            k = Math.Sqrt(c1 * c1 + c0 * c0);
            ABAzimuthAngle = csc.AzimuthAngle(c1, c0);
            // This origin makes the fitted transform map the local mean point onto the global mean
            // point.
            X0 = NxMean - k * NxMean1 * Math.Cos(ABAzimuthAngle) + k * EyMean1 * Math.Sin(ABAzimuthAngle);
            Y0 = EyMean - k * NxMean1 * Math.Sin(ABAzimuthAngle) - k * EyMean1 * Math.Cos(ABAzimuthAngle);
            c[0] = k;
            c[1] = ABAzimuthAngle;
            c[2] = X0;
            c[3] = Y0;
            return c;
        }
    }
}
