using System;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 大地测量计算：选择椭球，高斯投影正反算，底点纬度，子午线收敛角
    /// </summary>
    public class GeodeticSurvey
    {
        /// <summary>
        /// 按坐标系串选择椭球：含"2000"为CGCS-2000，含"84"为WGS-84，含"80"为西安-80，含"54"为北京-54，
        /// 其余（如"自定义"）为由概算.g自定义a、g自定义b建立的自定义椭球
        /// </summary>
        /// <param name="坐标系串">坐标系名称，如"北京-54坐标系"、"西安-80坐标系"、"WGS-84"、"CGCS-2000"</param>
        public 椭球 选择椭球(string 坐标系串)
        {
            string s = 坐标系串 ?? "";
            if (s.Contains("2000")) return new 椭球2000();
            if (s.Contains("84")) return new 椭球84();
            if (s.Contains("80")) return new 椭球80();
            if (s.Contains("54")) return new 椭球54();
            椭球自定义 自定义椭球 = new 椭球自定义();
            自定义椭球.自定义(概算.g自定义a, 概算.g自定义b);
            return 自定义椭球;
        }

        /// <summary>
        /// 子午线弧长：赤道到纬度B（弧度）的子午线弧长
        /// </summary>
        static double 子午线弧长(double B, double a, double b)
        {
            double e2 = 1 - b * b / (a * a), e4 = e2 * e2, e6 = e4 * e2, e8 = e6 * e2, e10 = e8 * e2;
            double A = 1 + 3d / 4 * e2 + 45d / 64 * e4 + 175d / 256 * e6 + 11025d / 16384 * e8 + 43659d / 65536 * e10;
            double Bc = 3d / 4 * e2 + 15d / 16 * e4 + 525d / 512 * e6 + 2205d / 2048 * e8 + 72765d / 65536 * e10;
            double C = 15d / 64 * e4 + 105d / 256 * e6 + 2205d / 4096 * e8 + 10395d / 16384 * e10;
            double D = 35d / 512 * e6 + 315d / 2048 * e8 + 31185d / 131072 * e10;
            double E = 315d / 16384 * e8 + 3465d / 65536 * e10;
            double F = 693d / 131072 * e10;
            return a * (1 - e2) * (A * B - Bc / 2 * Math.Sin(2 * B) + C / 4 * Math.Sin(4 * B) - D / 6 * Math.Sin(6 * B)
                + E / 8 * Math.Sin(8 * B) - F / 10 * Math.Sin(10 * B));
        }

        /// <summary>
        /// 底点纬度：子午线弧长x（米）对应的纬度（弧度），a、b为椭球长短半轴
        /// </summary>
        public static double BfNew(double x, double a, double b)
        {
            double e2 = 1 - b * b / (a * a);
            double A = 1 + 3d / 4 * e2 + 45d / 64 * e2 * e2 + 175d / 256 * e2 * e2 * e2;
            double Bf = x / (a * (1 - e2) * A);
            for (int i = 0; i < 20; i++)
            {
                // 弧长之差按子午圈曲率半径M化为纬度之差
                double dB = (x - 子午线弧长(Bf, a, b)) * Math.Pow(1 - e2 * Math.Sin(Bf) * Math.Sin(Bf), 1.5) / (a * (1 - e2));
                Bf += dB;
                if (Math.Abs(dB) < 1e-14) break;
            }
            return Bf;
        }

        /// <summary>
        /// 横坐标化为离中央子午线的距离：7、8位整数的Ey去掉百万位以上的带号，Ey含500km时减去500km
        /// </summary>
        internal static double 自然横坐标(double Ey, bool Ey含500km)
        {
            if (Ey >= 1000000) Ey = Ey % 1000000;
            return Ey含500km ? Ey - 500000 : Ey;
        }

        /// <summary>
        /// 高斯投影反算：由Nx和离中央子午线的距离y得{纬度B, 经差l, 子午线收敛角γ}（弧度）
        /// </summary>
        internal static double[] 高斯反算(double Nx, double y, 椭球 椭球体)
        {
            double Bf = BfNew(Nx, 椭球体.a, 椭球体.b);
            double t = Math.Tan(Bf), t2 = t * t, n2 = 椭球体.n2(Bf), N = 椭球体.N(Bf), M = 椭球体.M(Bf);
            double u = y / N, u2 = u * u;
            double B = Bf - t * y * y / (2 * M * N) * (1 - u2 / 12 * (5 + 3 * t2 + n2 - 9 * n2 * t2) + u2 * u2 / 360 * (61 + 90 * t2 + 45 * t2 * t2));
            double l = u / Math.Cos(Bf) * (1 - u2 / 6 * (1 + 2 * t2 + n2) + u2 * u2 / 120 * (5 + 28 * t2 + 24 * t2 * t2 + 6 * n2 + 8 * n2 * t2));
            double γ = u * t * (1 - u2 / 3 * (1 + t2 - n2) + u2 * u2 / 15 * (2 + 5 * t2 + 3 * t2 * t2));
            return new double[] { B, l, γ };
        }

        /// <summary>
        /// 高斯投影正算：由纬度B和经差l（弧度）得{x, y}，y为离中央子午线的距离
        /// </summary>
        internal static double[] 高斯正算(double B, double l, 椭球 椭球体)
        {
            double t = Math.Tan(B), t2 = t * t, n2 = 椭球体.n2(B), N = 椭球体.N(B), m = Math.Cos(B) * l, m2 = m * m;
            double x = 子午线弧长(B, 椭球体.a, 椭球体.b) + N * t * m2 * (0.5 + m2 / 24 * (5 - t2 + 9 * n2 + 4 * n2 * n2) + m2 * m2 / 720 * (61 - 58 * t2 + t2 * t2 + 270 * n2 - 330 * n2 * t2));
            double y = N * m * (1 + m2 / 6 * (1 - t2 + n2) + m2 * m2 / 120 * (5 - 18 * t2 + t2 * t2 + 14 * n2 - 58 * n2 * t2));
            return new double[] { x, y };
        }

        /// <summary>
        /// 由高斯平面坐标求纬度（弧度）
        /// </summary>
        /// <param name="Ey含500km">Ey是否含500km（8位整数的Ey另含带号）</param>
        public double NxEyToBNew(double Nx, double Ey, bool Ey含500km, string 坐标系串)
        {
            return 高斯反算(Nx, 自然横坐标(Ey, Ey含500km), 选择椭球(坐标系串))[0];
        }

        /// <summary>
        /// 由高斯平面坐标求子午线收敛角（弧度，中央子午线以东为正）
        /// </summary>
        /// <param name="Ey含500km">Ey是否含500km（8位整数的Ey另含带号）</param>
        public double 由高斯平面坐标求子午线收敛角New(double Nx, double Ey, bool Ey含500km, string 坐标系串)
        {
            return 高斯反算(Nx, 自然横坐标(Ey, Ey含500km), 选择椭球(坐标系串))[2];
        }

        /// <summary>
        /// 高斯投影正算：B、L为度分秒（如34.3000），分带"3"或"6"，
        /// 返回{Nx, Ey}，Ey含带号与500km（如"38512345.678"）
        /// </summary>
        public string[] BLToNxEyNew1(string 坐标系, string 分带, double B, double L)
        {
            SimpleSurveyCompute 计算 = new SimpleSurveyCompute();
            double 经度 = 计算.RadinToDegree(计算.DpMSToRadin(L));
            bool 三度带 = 分带.Trim() == "3";
            int 带号 = 三度带 ? (int)Math.Floor(经度 / 3 + 0.5) : (int)Math.Floor(经度 / 6) + 1;
            double 中央子午线 = 三度带 ? 3 * 带号 : 6 * 带号 - 3;
            double[] xy = 高斯正算(计算.DpMSToRadin(B), (经度 - 中央子午线) * Math.PI / 180, 选择椭球(坐标系));
            return new string[] { xy[0].ToString(), (带号 * 1000000 + 500000 + xy[1]).ToString() };
        }
    }
}
