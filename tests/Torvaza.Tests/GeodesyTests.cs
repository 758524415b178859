using System;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    // Reference values: PROJ 9.1.1 (cs2cs/proj -V, +proj=tmerc +k=1 +x_0=0, same ellipsoid), an
    // independent Gauss-Krüger implementation. Point P: B = 30°30′, L = 114°20′ on Krasovsky (54):
    // 6° zone 20 (CM 117°): x = 3378627.2394, y = -256046.5874, convergence -1°21′15.021″;
    // 3° zone 38 (CM 114°): x = 3375648.9581, y = 32000.2685.
    public class GeodesyTests
    {
        const double PX = 3378627.2394, PY = -256046.5874, Pγ = -4875.021;
        const double 秒 = 206264.80624709636;

        [Fact] // S10
        public void 高斯投影正算_6度带()
        {
            string[] NxEy = new GeodeticSurvey().BLToNxEyNew1("北京-54坐标系", "6", 30.30, 114.20);
            Assert.Equal(PX, Convert.ToDouble(NxEy[0]), 1e-3);
            Assert.Equal(20000000 + 500000 + PY, Convert.ToDouble(NxEy[1]), 1e-3);
        }

        [Theory] // each datum string takes its own branch of 选择椭球; 3° zone numbering
        [InlineData("西安-80坐标系", 3375590.5497, 38531999.7457)]
        [InlineData("WGS-84", 3375588.9767, 38531999.7306)]
        [InlineData("CGCS-2000", 3375588.9766, 38531999.7306)]
        public void 高斯投影正算_3度带与椭球(string 坐标系, double x, double y)
        {
            string[] NxEy = new GeodeticSurvey().BLToNxEyNew1(坐标系, "3", 30.30, 114.20);
            Assert.Equal(x, Convert.ToDouble(NxEy[0]), 1e-3);
            Assert.Equal(y, Convert.ToDouble(NxEy[1]), 1e-3);
        }

        [Theory] // Ey with zone number and 500 km, with 500 km only, and natural y
        [InlineData(20243953.4126, true)]
        [InlineData(243953.4126, true)]
        [InlineData(PY, false)]
        public void 高斯反算纬度_各种Ey(double Ey, bool 含500km)
        {
            double B = new GeodeticSurvey().NxEyToBNew(PX, Ey, 含500km, "北京-54坐标系");
            Assert.Equal(30.5 * 3600, B * 秒, 1e-3);
        }

        [Fact]
        public void 子午线收敛角_中央子午线以西为负()
        {
            double γ = new GeodeticSurvey().由高斯平面坐标求子午线收敛角New(PX, 20243953.4126, true, "北京-54坐标系");
            Assert.Equal(Pγ, γ * 秒, 1e-2);
        }

        [Fact] // meridian arc to 30°30′ (PROJ x on the central meridian)
        public void 底点纬度()
        {
            椭球 k = new 椭球54();
            Assert.Equal(30.5 * 3600, GeodeticSurvey.BfNew(3375601.7135, k.a, k.b) * 秒, 1e-3);
        }

        [Theory] // 6° zone with zone number, 3° zone with zone number, no zone number (L from the CM)
        [InlineData(PX, 20243953.4126, "6", 114.20)]
        [InlineData(3375648.9581, 38532000.2685, "3", 114.20)]
        [InlineData(PX, 243953.4126, "6", -2.40)]
        public void 平面坐标反算大地坐标(double x, double y, string 分带, double L)
        {
            double[,] BLH = new 坐标转换参数().NxEyToBL(new double[,] { { x, y, 12.5 } }, "北京-54坐标系", 分带);
            Assert.Equal(30.30, BLH[0, 0], 1e-7);
            Assert.Equal(L, BLH[0, 1], 1e-7);
            Assert.Equal(12.5, BLH[0, 2]);
        }

        [Theory] // S12: a, e² and f in the order the transformation formulas read them
        [InlineData("北京-54坐标系", 6378245, 298.3)]
        [InlineData("西安-80坐标系", 6378140, 298.257)]
        [InlineData("WGS-84", 6378137, 298.257223563)]
        [InlineData("CGCS-2000", 6378137, 298.257222101)]
        public void 根据坐标系确定地球参数(string 坐标系, double a, double 扁率倒数)
        {
            double A, e2, f;
            坐标转换参数.根据坐标系确定地球参数(坐标系, out A, out e2, out f);
            Assert.Equal(a, A);
            Assert.InRange(f * 扁率倒数, 1 - 1e-12, 1 + 1e-12);
            Assert.InRange(e2 - (2 / 扁率倒数 - 1 / (扁率倒数 * 扁率倒数)), -1e-10, 1e-10);
        }

        [Fact] // 椭球参数 of 54/80/84 against a and f: b = a(1-f), e² = 2f-f², e′² = e²/(1-e²), c = a²/b
        public void 椭球参数自洽()
        {
            椭球参数 p = new 椭球参数();
            double[,] v = { { p.a54, p.扁率54, p.b54, p.e254, p.e1254, p.c54 }, { p.a80, p.扁率80, p.b80, p.e280, p.e1280, p.c80 }, { p.a84, p.扁率84, p.b84, p.e284, p.e1284, p.c84 } };
            for (int i = 0; i < 3; i++)
            {
                double a = v[i, 0], f = v[i, 1], e2 = 2 * f - f * f;
                Assert.Equal(a * (1 - f), v[i, 2], 1e-4);
                Assert.Equal(e2, v[i, 3], 1e-13);
                Assert.Equal(e2 / (1 - e2), v[i, 4], 1e-13);
                Assert.Equal(a / (1 - f), v[i, 5], 1e-4);
            }
        }

        [Fact] // 椭球自定义 keeps the flattening itself, like the other ellipsoids, not its inverse
        public void 自定义椭球扁率()
        {
            double A, e2, f;
            概算.g自定义a = 6378137; 概算.g自定义b = 6356752.314140356;
            try { 坐标转换参数.根据坐标系确定地球参数("自定义", out A, out e2, out f); }
            finally { 概算.g自定义a = 0; 概算.g自定义b = 0; }
            Assert.Equal(6378137, A);
            Assert.InRange(f * 298.257222101, 1 - 1e-9, 1 + 1e-9);
        }

        [Fact] // S11: the geodetic azimuth of grid north is the convergence
        public void 概算_大地方位角()
        {
            概算 gs = new 概算("北京-54坐标系", true);
            double A = gs.求大地方位角(PX, 20243953.4126, PX + 1000, 20243953.4126);
            Assert.Equal(Pγ, A * 秒, 1e-2);
        }

        [Fact] // Slips: 球面角超 averaged products of sides, and 坐标方位角到大地方位角 added d12
        public void 概算_球面角超与方位角互化()
        {
            概算 gs = new 概算("北京-54坐标系", false);
            // sides 12, 15, 18 km: plane area 89.294 km² (Heron) over Rm² = 0.4538″
            Assert.Equal(0.4538, gs.球面角超(12000, 15000, 18000, 6371000) * 秒, 1e-4);
            // Ferrero: misclosures +3″, −3″, +6″ give m = √(54/9) = √6″
            double[] w = { 3, -3, 6 };
            Assert.Equal(Math.Sqrt(6), gs.三角形测角中误差(w), 12);
            double T = gs.大地方位角到坐标方位角(1.0, 0.02, 3e-5);
            Assert.Equal(1.0, gs.坐标方位角到大地方位角(T, 0.02, 3e-5), 1e-15);
        }

        [Fact] // 垂线偏差分量 undoes 大地到天文坐标 and hands back both components
        public void 垂线偏差分量是大地到天文坐标的逆()
        {
            概算 gs = new 概算("北京-54坐标系", false);
            double B = 0.6, L = 2.0, Btw = 0, Ltw = 0, ee = 0, nn = 0;
            gs.大地到天文坐标(B, L, 4e-5, -3e-5, ref Btw, ref Ltw);
            gs.垂线偏差分量(Btw, Ltw, B, ref L, ref ee, ref nn);
            Assert.Equal(4e-5, ee, 1e-15);
            Assert.Equal(-3e-5, nn, 1e-15);
        }

        [Fact] // the same line given with and without the 500 km false easting
        public void 三差总改正不含500km()
        {
            double x1 = 3378627.2394, y1 = 100000, x2 = 3386627.2394, y2 = 106000;
            double 自然 = new 概算("北京-54坐标系", false).三差总改正(x1, y1, x2, y2, 0, 0, 0, 0);
            double 含500km = new 概算("北京-54坐标系", true).三差总改正(x1, y1 + 500000, x2, y2 + 500000, 0, 0, 0, 0);
            Assert.NotEqual(0, 自然);
            Assert.InRange(含500km / 自然, 1 - 1e-7, 1 + 1e-7);
        }
    }
}
