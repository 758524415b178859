using System;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>S7 triangle solving. A(0,0), B 100 m east; angles A 50°, B 60°, P 70°;
    /// AP = 100·sin60°/sin70° = 92.1605, BP = 100·sin50°/sin70° = 81.5207, P = AP·(cos40°, sin40°).</summary>
    public class SurveyTriangleTests
    {
        const double D = Math.PI / 180;
        static readonly double AP = 100 * Math.Sin(60 * D) / Math.Sin(70 * D), BP = 100 * Math.Sin(50 * D) / Math.Sin(70 * D);
        static readonly double Px = AP * Math.Cos(40 * D), Py = AP * Math.Sin(40 * D);
        static Point A() { return new Point(0, 0); }
        static Point B() { return new Point(0, 100); }

        static void AssertP(Point p, int digits)
        {
            Assert.Equal(Px, p.x, digits);
            Assert.Equal(Py, p.y, digits);
        }

        [Theory]
        [InlineData(0, 60, 0, 0, 1)]     // right angle and right side: from B
        [InlineData(50, 0, 0, 1, 0)]     // left angle and left side: from A
        [InlineData(50, 60, 0, 0, 0)]    // both base angles: forward intersection
        [InlineData(0, 60, 70, 0, 0)]    // right and apex
        [InlineData(50, 0, 70, 0, 0)]    // left and apex
        [InlineData(0, 0, 70, 1, 1)]     // apex and both sides
        [InlineData(0, 0, 0, 1, 1)]      // both sides
        public void EveryPairOfKnownPartsFindsP(double a, double b, double p, int left, int right)
        {
            var t = new Triangle(A(), B(), new Point(), a * D, b * D, p * D, left * AP, right * BP);
            AssertP(t.Pxy(), 6);
            Assert.Equal(Px, t.pX, 6);
        }

        [Theory]
        [InlineData(0, 0, 70, 1, 0)]     // apex and left side (sine rule gives B)
        [InlineData(0, 0, 70, 0, 1)]     // apex and right side (sine rule gives A)
        [InlineData(50, 0, 0, 0, 1)]     // left angle and right side (ambiguous: acute apex taken)
        [InlineData(0, 60, 0, 1, 0)]     // right angle and left side
        public void SineRuleCasesFindP(double a, double b, double p, int left, int right)
        {
            var t = new Triangle(A(), B(), new Point(), a * D, b * D, p * D, left * AP, right * BP);
            AssertP(t.PxyLBBJJ(""), 6);
        }

        [Fact]
        public void FourPointIntersectionFromDirectionReadings()
        {
            // Station A with backsight C due south, station B with backsight D due north.
            Point c = new Point(-100, 0), d = new Point(100, 100);
            var t = new Triangle();
            // readings: A on C 200°, on P 60° (turn 220° clockwise); B on D 10°, on P 340°
            AssertP(t.四点交会计算(A(), c, 200, 60, B(), d, 10, 340), 4);
            AssertP(t.四点交会0(A(), c, 200 * D, 60 * D, B(), d, 10 * D, 340 * D), 9);
            double[] angles = t.四点交会(A(), B(), c, d, 200 * D, 60 * D, 10 * D, 340 * D);
            Assert.Equal(new[] { 50 * D, 60 * D, 1 }, angles, new Tol(1e-12));
            double a = 0;
            Assert.True(t.角边交会0(A(), B(), c, 200 * D, 60 * D, ref a));
            Assert.Equal(50 * D, a, 12);
            Assert.True(t.外角交会(A(), B(), c, 200 * D, 60 * D, ref a));
            Assert.Equal(50 * D, a, 12);
        }

        [Fact]
        public void UnsolvedPIsNaNAndANegativeLeftAngleIsFolded()
        {
            // left angle and right side alone don't fit Pxy: NaN, not the unsolved 0 or a crash on no P
            Assert.True(double.IsNaN(new Triangle(A(), B(), new Point(), 50 * D, 0, 0, 0, BP).pX));
            Assert.True(double.IsNaN(new Triangle(A(), B(), null, 50 * D, 0, 0, 0, BP).pY));
            // backsight C due south read 200°, P read 111°: AP lies 1° past AB, left angle −1° folds to 1°
            double a = 0;
            Assert.False(new Triangle().判断三角形左点0(0, 0, 0, 100, -100, 0, 200 * D, 111 * D, ref a));
            Assert.Equal(1 * D, a, 12);
        }

        [Fact]
        public void ThirdSideFromTwoSidesAndAnAngle()
        {
            double c1 = 0, c2 = 0;
            new Triangle().求三角形一边(5, 0.5, 4, ref c1, ref c2);
            // both roots satisfy the law of cosines a² = b² + c² − 2bc·cos(ja)
            Assert.Equal(25, 16 + c1 * c1 - 8 * c1 * Math.Cos(0.5), 9);
            Assert.Equal(25, 16 + c2 * c2 - 8 * c2 * Math.Cos(0.5), 9);
            Assert.True(c1 > 0 && c2 < 0);
        }
    }
}
