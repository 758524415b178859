/*
 * Tests one SimpleSurveyCompute object across several areas: angle conversion in packed
 * degrees-minutes-seconds (DpMS, e.g. 8.3040 for 8°30′40″), plane geometry, total-station
 * reduction, traverse steps, intersections and resection. Each result is checked against a value
 * rebuilt in radians with Rad or worked by hand. Coordinates follow the surveying convention: x is
 * north (Nx) and y is east (Ey), so azimuths run clockwise from north.
 */
using System;
using System.Linq;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>S3 angles, S4 plane geometry, S5 total-station reduction, S6 traverse and intersections.</summary>
    public class SurveyComputeTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so every fact gets its own
        /// calculator.
        /// </summary>
        readonly SimpleSurveyCompute sc = new SimpleSurveyCompute();

        /// <summary>
        /// Adds the three parts, so a negative angle needs all three parts negative, as in the
        /// negative InlineData rows. Example: Rad(8, 30, 40) = 8.51111…° ≈ 0.148547 rad.
        /// </summary>
        static double Rad(double d, double m, double s) { return (d + m / 60 + s / 3600) * Math.PI / 180; }

        // ---- S3 angle conversion and arithmetic ----

        [Fact]
        public void AnglesConvertBetweenDpMSRadiansAndText()
        {
            double r = Rad(8, 30, 40);
            // Minutes sit in the first two decimals and seconds in the next two; a negative packed
            // value gives a negative angle.
            Assert.Equal(r, sc.DpMSToRadin(8.3040), 12);
            Assert.Equal(-Rad(0, 0, 30), sc.DpMSToRadin(-0.0030), 12);
            Assert.Equal(8.304, sc.RadinToDpMS(r, 4), 9);
            Assert.Equal("8°30′40″", sc.RadinToDMSString(r));
            // DpMSToString marks seconds with an ASCII double quote, while RadinToDMSString uses
            // the ″ sign.
            Assert.Equal("8°30′40\"", sc.DpMSToString(8.3040, 0));
            Assert.Equal(8.51111111111, sc.RadinToDegree(r), 9);
            Assert.Equal(r, sc.DegreeToRadin(8.5111111111111), 12);
            // 30″ + 40″ = 70″ carries 1′; 30′ + 40′ + 1′ = 71′ carries 1°, giving 31°11′10″.
            Assert.Equal(31.111, sc.度分秒角度加法(10.3030, 20.4040, 4), 9);
            // 40″ − 50″ borrows a minute to give 50″, then 39′ − 20′ = 19′, so the result is
            // 10°19′50″.
            Assert.Equal(10.1950, sc.度分秒角度减法(20.4040, 10.2050, 4), 9);
            // The mean of 10°00′00″ and 10°00′20″ is 10°00′10″.
            Assert.Equal(10.0010, sc.DpMSs平均值(new[] { 10.0000, 10.0020 }, 4), 9);
            // 350° to 10° turns through 20°
            Assert.Equal(Rad(20, 0, 0), sc.AngleOfAB(350, 10), 12);
        }

        [Fact]
        public void SecondsRoundedToSixtyCarryIntoTheMinutes()
        {
            // Seconds that round to 60 must carry into the minutes, giving 8°30′00″ rather than
            // 8.2960.
            Assert.Equal(8.3000, sc.RadinToDpMS(Rad(8, 29, 59.99996), 4), 9);
            // Here the carry runs twice, from seconds to minutes to degrees; the seconds print
            // without a leading zero while the minutes keep two digits.
            Assert.Equal("9°00′0″", sc.RadinToDMSString(Rad(8, 59, 59.7)));
        }

        [Fact]
        public void RadinToDpMSKeepsTheLeadingZeroOfSeconds()
        {
            // 5.5″ packs as 0550, so it cannot be read as 55″; the negative input mirrors the
            // sign.
            Assert.Equal(8.300550, sc.RadinToDpMS(Rad(8, 30, 5.5), 4), 9);
            Assert.Equal(-8.300550, sc.RadinToDpMS(-Rad(8, 30, 5.5), 4), 9);
        }

        [Fact]
        public void RadinToDpMSWithoutDigitsReadsWholeSeconds()
        {
            // Without the digits argument only whole seconds are packed, so 5″ gives 8.3005.
            Assert.Equal(8.3005, sc.RadinToDpMS(Rad(8, 30, 5)), 9);
            Assert.Equal(31.1110, sc.度分秒角度加法(10.3030, 20.4040), 9);
            // Subtracting the larger angle gives the negative packed value −10°19′50″.
            Assert.Equal(-10.1950, sc.度分秒角度减法(10.2050, 20.4040), 9);
        }

        [Theory]
        [InlineData(8.29, 8, 29, 0)]
        [InlineData(-8.2930, -8, -29, -30)]
        public void DpMSToRadin1ReadsMinutesExactly(double dpms, double d, double m, double s)
        {
            // 8.29 must read as exactly 29′, even though the binary double lies just below it.
            Assert.Equal(Rad(d, m, s), sc.DpMSToRadin1(dpms), 10);
        }

        [Theory]
        [InlineData(0.3, 0, 30, 0)]
        [InlineData(-8.3, -8, -30, 0)]
        public void DpMSToRadin2ReadsSmallAndNegativeAngles(double dpms, double d, double m, double s)
        {
            Assert.Equal(Rad(d, m, s), sc.DpMSToRadin2(dpms), 10);
        }

        [Theory]
        [InlineData("3°", 45)]
        [InlineData("2°10′", 32.5)]
        [InlineData("1°00′30″", 15.125)]
        public void HourAngleTextBecomesDegrees(string hours, double degrees)
        {
            // Hours convert at 15° each: 2h10m = 2.1667 h × 15 = 32.5°, and 1h00m30s = 1.008333 h
            // × 15 = 15.125°.
            Assert.Equal(degrees, sc.角时转角度(hours), 9);
        }

        // ---- S4 plane geometry ----

        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(-1, 1, 135)]
        [InlineData(1, -1, 315)]
        [InlineData(0, 1, 90)]
        [InlineData(0, -1, 270)]
        [InlineData(-1, 0, 180)]
        [InlineData(1, 0, 0)]
        public void AzimuthIsClockwiseFromNorth(double dNx, double dEy, double degrees)
        {
            // Each case offsets from the station (10, 20). For example, (1, −1) is north and west,
            // which gives 315°, within [0°, 360°).
            Assert.Equal(degrees * Math.PI / 180, sc.AzimuthAngle(10, 20, 10 + dNx, 20 + dEy), 12);
        }

        [Fact]
        public void PlaneGeometryOfARightTriangle()
        {
            // A(0,0), B 4 m north, C 3 m east: a 3-4-5 triangle with its right angle at A.
            Point a = new Point(0, 0), b = new Point(4, 0), c = new Point(0, 3);
            // BC is the 3-4-5 hypotenuse.
            Assert.Equal(5, sc.TwoPointDistance(b.x, b.y, c.x, c.y), 12);
            // The angle is taken at the middle point. Swapping the outer points gives 3π/2, the
            // rest of the full turn, while 两边夹小角 returns the smaller angle, π/2.
            Assert.Equal(Math.PI / 2, sc.两边夹角(c, a, b), 12);
            Assert.Equal(Math.PI * 3 / 2, sc.两边夹角(b, a, c), 12);
            Assert.Equal(Math.PI / 2, sc.两边夹小角(b, a, c), 12);
            // (4² + 5² − 3²)/(2·4·5) = 0.8, so this is the angle opposite the first side.
            Assert.Equal(Math.Acos(0.8), sc.余弦定理(3, 4, 5), 12);
            // 3·sin 90°/0.6 = 5: the side opposite the first angle, found from the second angle
            // and the side opposite it.
            Assert.Equal(5, sc.正弦定理求边(Math.PI / 2, Math.Asin(0.6), 3), 12);
            var list = sc.三角形三边三内角(a, b, c);
            // The first three entries are sides AB, BC and CA. Next comes the angle at A in
            // degrees, then the angles at B and C packed as DpMS, then the misclosure.
            Assert.Equal(new[] { 4.0, 5.0, 3.0, 90.0 }, list.Take(4).Select(v => Math.Round(v, 9)));
            Assert.Equal(36.52116315, list[4], 8);   // 36°52′11.6315″
            Assert.Equal(53.07483685, list[5], 8);   // 53°07′48.3685″
            Assert.True(Math.Abs(list[6]) < 0.001);  // misclosure in seconds
            // the other winding order gives the same interior angles
            list = sc.三角形三边三内角(a, c, b);
            Assert.Equal(90.0, list[3], 9);
            Assert.True(Math.Abs(list[6]) < 0.001);
            // Returns the largest interior angle in decimal degrees.
            Assert.Equal(90.0, sc.三角形最大角(a, b, c), 9);
            Assert.True(SimpleSurveyCompute.P点在P1到P2有向直线的那一侧(a, b, c) > 0);
            // Swapping the last two points reverses the line and flips the sign.
            Assert.True(SimpleSurveyCompute.P点在P1到P2有向直线的那一侧(a, c, b) < 0);
            // sides that make no triangle give 0
            Assert.Equal(0, sc.余弦定理(10, 1, 2));
        }

        [Theory]
        [InlineData(30, 6, 10, 2)]   // ambiguous: b·sinA < a < b
        [InlineData(30, 4, 10, 0)]   // a < b·sinA
        [InlineData(30, 12, 10, 1)]  // a ≥ b
        public void SineRuleCountsSolutions(double aDeg, double sa, double sb, int count)
        {
            double b = 0;
            // The method returns the number of triangles and writes angle B through ref. In the
            // first row b·sinA = 5 < 6 < 10, so two triangles fit.
            Assert.Equal(count, sc.正弦定理(aDeg * Math.PI / 180, sa, sb, ref b));
            // Only sin B is checked, because when there are two solutions B and π − B share it.
            if (count > 0)
                Assert.Equal(sb / sa * Math.Sin(aDeg * Math.PI / 180), Math.Sin(b), 12);
        }

        [Fact]
        public void ForwardAzimuthIsBackAzimuthPlusLeftAngleLessHalfTurn()
        {
            // 30° + 200° − 180° = 50°. In the next line, 30° + 40° − 180° = −110° wraps to 250°.
            Assert.Equal(Rad(50, 0, 0), sc.推算方位角(Rad(30, 0, 0), Rad(200, 0, 0)), 12);
            Assert.Equal(Rad(250, 0, 0), sc.推算方位角(Rad(30, 0, 0), Rad(40, 0, 0)), 12);
            // 90° + 90° - 180° = 0°: heading east, turning the left angle of 90° heads north
            Assert.Equal(0, sc.推算方位角(Math.PI / 2, Math.PI / 2), 12);
        }

        // ---- S5 total-station reduction ----

        [Theory]
        [InlineData(30.0010, 210.0000, 30.0005)]
        [InlineData(200.0010, 20.0000, 200.0005)]
        public void TwoCIsLeftFaceLessRightFaceHalfTurn(double left, double right, double mean)
        {
            double c2, level;
            // 2C is the left reading less the right reading ∓180°: 30°00′10″ − 30° = 10″. In the
            // second row the right reading is below 180°, so 180° is added. 2C comes out in
            // seconds and the mean direction in radians.
            sc.LevelAngleAnd2CValue(left, right, out c2, out level);
            Assert.Equal(10, c2, 6);
            Assert.Equal(sc.DpMSToRadin(mean), level, 12);
            Assert.Equal(10, sc.水平方向2C值(left, right), 6);
        }

        [Fact]
        public void VerticalAngleAndIndexErrorFromBothFaces()
        {
            // L = 86°45′57″, R = 273°14′24″: α = (R − L − 180°)/2 = 3°14′13.5″, index = (L + R − 360°)/2 = 10.5″
            double ix, alpha;
            // The face readings go in as DpMS. The index error comes out in seconds and the
            // vertical angle in radians, while the overload below returns the angle packed as
            // DpMS.
            sc.垂直角计算(86.4557, 273.1424, out ix, out alpha);
            Assert.Equal(10.5, ix, 6);
            Assert.Equal(Rad(3, 14, 13.5), alpha, 12);
            Assert.Equal(3.14135, sc.垂直角计算(86.4557, 273.1424, out ix), 9);
            // 平距/斜距 take the angle as DpMS
            Assert.Equal(86.602540378, sc.平距(100, 30), 8);
            // 斜距 inverts it: 86.6025/cos 30° = 100.
            Assert.Equal(100, sc.斜距(86.602540378, 30), 8);
            Assert.Equal(86.602540378, sc.SlantToLevelDistance(100, Math.PI / 6), 8);
            // slant 100 m at 30°: h = 50 + i − v
            Assert.Equal(50.3, sc.AltitudeDifference(100, Math.PI / 6, 1.5, 1.2, false), 9);
            // the face-reading overload reduces with the angle in radians: 100·sin(3°14′13.5″) + 0.3
            double va;
            Assert.Equal(5.946771034, sc.AltitudeDifference(86.4557, 273.1424, out ix, out va, 100, 1.5, 1.2), 8);
            // (1 − 0.14)·1000²/(2·6371000)
            Assert.Equal(0.067493329, sc.球气差改正(1000), 8);
            // 10 + 10·0.002/10 + 0.0000125·(25 − 20)·10 = 10.002625: the tape length error plus
            // thermal expansion.
            Assert.Equal(10.002625, sc.尺长改正(25, 20, 10.002, 10, 0.0000125), 9);
        }

        [Fact]
        public void SettlementIndependentOfTheSetup()
        {
            // 10·(tan(−1°13′) − tan(−2°08′52″))
            double di = sc.数仪高增量计算(10, -1.13, -2.0852);
            // The angles go in as DpMS, so −1.13 means −1°13′.
            Assert.Equal(0.162653303, di, 8);
            // 20·tan(1°) − 10·tan(2°) + 0.1
            Assert.Equal(0.099893604, sc.无关性沉降量计算(0.1, 10, 20, 2, 1), 8);
        }

        [Fact]
        public void CopiedStationsHaveTheirOwnTargets()
        {
            var station = new 设站点(new Point(0, 0));
            station.瞄准点集.Add(new 瞄准点 { 平距 = 100 });
            // The edits below to the copy's target and target list must not reach the original, so
            // the copy owns both.
            var copy = 设站点.复制设站点集(new System.Collections.Generic.List<设站点> { station })[0];
            copy.瞄准点集[0].平距 = 99.9;
            copy.瞄准点集.Add(new 瞄准点());
            Assert.Single(station.瞄准点集);
            Assert.Equal(100, station.瞄准点集[0].平距);
        }

        // ---- S6 traverse, intersection, resection ----

        [Fact]
        public void BranchLeadAddsCosToNxAndSinToEy()
        {
            double nx, ey;
            // Azimuth 0 (north) turned by 90°: the point lies 10 m east.
            double[] r = sc.BranchLead(true, 100, 200, 0, 0, Math.PI / 2, 10, out nx, out ey);
            Assert.Equal(100, nx, 9);
            Assert.Equal(210, ey, 9);
            Assert.Equal(new[] { 0.0, 10.0, 90.0 }, r.Select(v => Math.Round(v, 9)));
            // Backsight east of the station, left angle 90°: the front point lies south.
            sc.BranchLead(0, 0, 0, 100, 0, 90, 50, out nx, out ey);
            // The start azimuth runs from the backsight to the station, 270°; 270° + 90° − 180° =
            // 180°, due south.
            Assert.Equal(-50, nx, 9);
            Assert.Equal(0, ey, 9);
            // 30° for 10 m: ΔNx = 10·cos30°, ΔEy = 10·sin30°
            Assert.Equal(new[] { 108.660254, 205.0, 52.0 }, sc.简单支导线(100, 200, 50, 30, 10, 2).Select(v => Math.Round(v, 6)));
            // Given azimuth 30°, 10 m and a height difference of 2, the result is Nx, Ey, H =
            // 108.660254, 205, 52. The Point overload returns the same values as space-separated
            // text.
            Assert.Equal(new[] { 108.660254, 205.0, 52.0 }, sc.简单支导线1(new Point("S", 100, 200, 50), 30, 10, 2).Split(' ').Select(v => Math.Round(double.Parse(v), 6)));
        }

        [Fact]
        public void IntersectionsFindTheSamePoint()
        {
            // A(0,0), B 100 m east; P has 60° at A, 30° at B: AP = 50, BP = 86.6025, P = (43.3013, 25)
            double px, py, bp = 50 * Math.Sqrt(3);
            // Angles at A and B are in degrees here; the overload with true below takes radians.
            sc.Pxy(0, 0, 60, 0, 100, 30, out px, out py);
            Assert.Equal(43.30127, px, 5);
            Assert.Equal(25, py, 5);
            sc.Pxy(true, 0, 0, Math.PI / 3, 0, 100, Math.PI / 6, out px, out py);
            Assert.Equal(43.30127, px, 5);
            // This overload intersects from the two distances AP and BP instead of angles, and is
            // checked to three decimals.
            sc.Pxy1(0, 0, 0, 100, 50, bp, out px, out py);
            Assert.Equal(43.30127, px, 3);
            Assert.Equal(25, py, 3);
            Point a = new Point(0, 0), b = new Point(0, 100);
            Point p = sc.Pxy(a, b, 50, bp);
            Assert.Equal(43.30127, p.x, 5);
            Assert.Equal(25, p.y, 5);
            p = sc.两边交会2(a, b, 50, bp);
            Assert.Equal(43.30127, p.x, 5);
            Assert.Equal(25, p.y, 5);
            // heights from both legs: vertical angles in radians, 0.1 rad and 0.05 rad
            double ph;
            // Each height is the station height + D·tanα + 0.87·D²/(2·6370000), where 0.87 is 1 −
            // 0.13; the point's height is the mean of the two legs.
            double[] h = sc.Pxyh(0, 0, 10, 60, 0.1, 0, 100, 12, 30, 0.05, 1.5, 1.5, 0.13, out px, out py, out ph);
            double ka = 0.87 * 50 * 50 / 12740000, kb = 0.87 * bp * bp / 12740000;
            Assert.Equal(10 + 50 * Math.Tan(0.1) + ka, h[0], 9);
            Assert.Equal(12 + bp * Math.Tan(0.05) + kb, h[1], 9);
            Assert.Equal((h[0] + h[1]) / 2, ph, 9);
            // Slip: only upward sights were used, so two downward sights gave NaN.
            h = sc.Pxyh(0, 0, 10, 60, -0.1, 0, 100, 12, 30, -0.05, 1.5, 1.5, 0.13, out px, out py, out ph);
            // A downward sight subtracts the tangent term, but the curvature term is still added.
            Assert.Equal(10 - 50 * Math.Tan(0.1) + ka, h[0], 9);
            Assert.Equal((h[0] + h[1]) / 2, ph, 9);
        }

        [Fact]
        public void ResectionFindsTheStation()
        {
            // Station P; A, B, C at azimuths 10°, 80°, 200° seen from P: angles APB = 70°, BPC = 120°.
            Point p = new Point(500, 300);
            // Places a known point at an azimuth in degrees and a distance from P, with x by
            // cosine and y by sine.
            Func<double, double, Point> at = (az, s) => new Point(p.x + s * Math.Cos(az * Math.PI / 180), p.y + s * Math.Sin(az * Math.PI / 180));
            Point a = at(10, 100), b = at(80, 150), c = at(200, 120);
            // The angles are APB = 80° − 10° = 70° and BPC = 200° − 80° = 120°.
            Point q = sc.Pxy(a, 70, b, 120, c);
            Assert.Equal(500, q.x, 6);
            Assert.Equal(300, q.y, 6);
            // from direction readings oriented 25° off north
            q = sc.Pxy(a, 345, b, 55, c, 175);
            // The readings 345°, 55° and 175° are the azimuths less 25°; their differences give
            // the same 70° and 120°, so the station comes back.
            Assert.Equal(500, q.x, 6);
            Assert.Equal(300, q.y, 6);
        }

        [Fact]
        public void TrilaterationWithAAndBOnOneMeridian()
        {
            // A and B share x; P = (30, 40)
            Point a = new Point(0, 0), b = new Point(0, 100), c = new Point(100, 50);
            // These are the distances from P(30, 40) to A, B and C.
            double[] s = { 50, Math.Sqrt(30 * 30 + 60 * 60), Math.Sqrt(70 * 70 + 10 * 10) };
            double[] xy = sc.三边交会计算(a.x, a.y, b.x, b.y, c.x, c.y, s[0], s[1], s[2]);
            Assert.Equal(30, xy[0], 9);
            Assert.Equal(40, xy[1], 9);
            // The points go in the order A, C, B, so the distances are reordered to match.
            Point p = sc.三边交会(a, c, b, s[0], s[2], s[1]);
            Assert.Equal(30, p.x, 9);
            Assert.Equal(40, p.y, 9);
            // Three points on one meridian, each 1 m from the sought point, have no intersection,
            // so the result is null.
            Assert.Null(sc.三边交会(a, b, new Point(0, 200), 1, 1, 1));
        }
    }
}
