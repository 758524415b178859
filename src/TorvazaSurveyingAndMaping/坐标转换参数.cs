using System;
using System.Windows.Media.Media3D;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 坐标转换参数：地球参数，大地坐标与空间直角坐标互换，高斯平面坐标反算大地坐标
    /// </summary>
    public class 坐标转换参数
    {
        SimpleSurveyCompute SS = new SimpleSurveyCompute();

        /// <summary>
        /// 根据坐标系确定地球参数：长半轴a，第一偏心率平方e2，扁率f（坐标系串同GeodeticSurvey.选择椭球）
        /// </summary>
        public static void 根据坐标系确定地球参数(string 坐标系, out double a, out double e2, out double f)
        {
            椭球 椭球体 = new GeodeticSurvey().选择椭球(坐标系);
            a = 椭球体.a;
            e2 = 椭球体.e2;
            f = 椭球体.扁率;
        }

        /// <summary>
        /// 大地坐标BLH（B、L为度分秒，H为米）转空间直角坐标XYZ
        /// </summary>
        public Point3D BLH_XYZ(Point3D BLH, string 坐标系)
        {
            double a, e2, f;
            根据坐标系确定地球参数(坐标系, out a, out e2, out f);
            double B = SS.DpMSToRadin(BLH.X), L = SS.DpMSToRadin(BLH.Y), H = BLH.Z;
            double N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));
            return new Point3D((N + H) * Math.Cos(B) * Math.Cos(L), (N + H) * Math.Cos(B) * Math.Sin(L), (N * (1 - e2) + H) * Math.Sin(B));
        }

        /// <summary>
        /// 空间直角坐标XYZ转大地坐标BLH（B、L为度分秒，H为米）
        /// </summary>
        public Point3D XYZ_BLH(Point3D XYZ, string 坐标系)
        {
            double a, e2, f;
            根据坐标系确定地球参数(坐标系, out a, out e2, out f);
            double p = Math.Sqrt(XYZ.X * XYZ.X + XYZ.Y * XYZ.Y);
            double L = Math.Atan2(XYZ.Y, XYZ.X);
            double B = Math.Atan2(XYZ.Z, p * (1 - e2)), H = 0;
            for (int i = 0; i < 20; i++)
            {
                double N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));
                H = p / Math.Cos(B) - N;
                double B1 = Math.Atan2(XYZ.Z, p * (1 - e2 * N / (N + H)));
                if (Math.Abs(B1 - B) < 1e-14) { B = B1; break; }
                B = B1;
            }
            return new Point3D(SS.RadinToDpMS(B, 4), SS.RadinToDpMS(L, 4), H);
        }

        /// <summary>
        /// 高斯平面坐标NxEyH转大地坐标BLH：Ey含500km，8位整数的Ey前两位为带号（无带号时L为离中央子午线的经差），
        /// 分带"3"或"6"；返回B、L为度分秒
        /// </summary>
        public double[,] NxEyToBL(double[,] NxEyH, string 坐标系, string 分带)
        {
            椭球 椭球体 = new GeodeticSurvey().选择椭球(坐标系);
            int n = NxEyH.GetLength(0);
            double[,] BLH = new double[n, 3];
            for (int i = 0; i < n; i++)
            {
                int 带号 = (int)(NxEyH[i, 1] / 1000000);
                double 中央子午线 = 带号 == 0 ? 0 : (分带.Trim() == "3" ? 3 * 带号 : 6 * 带号 - 3);
                double[] Bl = GeodeticSurvey.高斯反算(NxEyH[i, 0], GeodeticSurvey.自然横坐标(NxEyH[i, 1], true), 椭球体);
                BLH[i, 0] = SS.RadinToDpMS(Bl[0], 4);
                BLH[i, 1] = SS.RadinToDpMS(Bl[1] + SS.DegreeToRadin(中央子午线), 4);
                BLH[i, 2] = NxEyH[i, 2];
            }
            return BLH;
        }
    }
}
