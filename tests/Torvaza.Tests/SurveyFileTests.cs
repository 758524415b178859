/*
 * Writes small input files into a private temporary folder and runs the survey file readers and
 * writers on them: point files, station reports, GPX waypoints and total-station XML. It also
 * checks the four-parameter plane transform and the congruential random number generators. The
 * constructor creates the folder and Dispose deletes it recursively, including the outputs the
 * code under test derives from the inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>S8 point file and station report, S13 plane transform, S14 handheld GPS files,
    /// S15 total-station XML, S16 normal random numbers.</summary>
    public class SurveyFileTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form (32 hex digits) keeps the folder apart from other test instances.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "torvaza-survey-" + Guid.NewGuid().ToString("N"));

        public SurveyFileTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Writes the text and returns the full path that the method under test expects.
        /// </summary>
        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        // ---- S8 ----

        [Fact]
        public void PointFilesReadNamedAndUnnamedPoints()
        {
            // Fields may be separated by spaces or commas, and the blank line yields no point.
            List<Point> named = SimpleSurveyCompute.读数据文件返回点集(Write("named.txt", "K1 100.5 200.25 10\n\nK2,300,400,20\n"));
            Assert.Equal(new[] { "K1", "K2" }, named.Select(p => p.点名));
            Assert.Equal(new[] { 100.5, 200.25, 10, 300, 400, 20 }, named.SelectMany(p => new[] { p.x, p.y, p.h }));
            // With the argument 0, lines hold only coordinates and points take their 1-based order
            // as names; tabs also separate fields.
            List<Point> numbered = SimpleSurveyCompute.读数据文件返回点集(Write("plain.txt", "1 2 3\n4\t5\t6\n"), 0);
            Assert.Equal(new[] { "1", "2" }, numbered.Select(p => p.点名));
            Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6 }, numbered.SelectMany(p => new[] { p.x, p.y, p.h }));
        }

        [Fact]
        public void StationReportTurnsAnglesFromTheFirstTarget()
        {
            // Station O, first target B due north, C due east, D south-west.
            string path = Write("station.txt", "O 0 0 0\nB 100 0 0\nC 0 100 0\nD -100 -100 0\n");
            // D lies at azimuth 225°. This form gives its angle from B as 135.00, while the
            // overload with 0 reports the full clockwise 225.00.
            string report = SimpleSurveyCompute.设站点到诸点方位角水平角计算(path);
            Assert.Equal("O" + TorvazaStation.站点到诸点方位角水平角计算节点
                + "B,0.00″,0.000000°);C,90.00″,90.000000°);D,135.00″,225.000000°);", report);
            // the overload for 0 to 360 degrees turns clockwise from B to D through 225°
            Assert.EndsWith("D,225.00″,225.000000°);", SimpleSurveyCompute.设站点到诸点方位角水平角计算(path, 0));
        }

        // ---- S13 ----

        [Fact]
        public void FourParameterTransformFromTwoAndFromManyPoints()
        {
            // Parameters are ordered as scale, rotation in radians, origin Nx and origin Ey.
            var ct = new CoordinateTransform();
            // grid (a, b) to survey (Nx, Ey): scale 2, rotation 90°, origin (1000, 2000)
            double[] k = ct.ABToXY4Parameter(1000, 2000, 1000, 2020, 0, 0, 10, 0);
            // Grid (0,0) maps to survey (1000, 2000), and grid (10,0) maps to (1000, 2020): 10
            // grid units become 20 m east, giving scale 2 and a rotation of 90°.
            Assert.Equal(new[] { 2, Math.PI / 2, 1000, 2000 }, k, new Tol(1e-9));
            // Nx = 1000 + 2(3·cos90° − 4·sin90°) = 992 and Ey = 2000 + 2(3·sin90° + 4·cos90°) =
            // 2006.
            double[] nxey = ct.AaBbToNxEy(3, 4, 2, Math.PI / 2, 1000, 2000);
            Assert.Equal(new[] { 992.0, 2006.0 }, nxey, new Tol(1e-9));
            Assert.Equal(new[] { 3.0, 4.0 }, ct.NxEyToAaBb(nxey[0], nxey[1], 2, Math.PI / 2, 1000, 2000), new Tol(1e-9));
            double[] a = { 0, 10, 3, -5 }, b = { 0, 0, 4, 7 };
            double[] nx = new double[4], ey = new double[4];
            for (int i = 0; i < 4; i++)
            {
                double[] p = ct.AaBbToNxEy(a[i], b[i], 2, Math.PI / 2, 1000, 2000);
                nx[i] = p[0];
                ey[i] = p[1];
            }
            // The array overload fits the parameters from all four exact pairs, so it recovers the
            // same values.
            Assert.Equal(new[] { 2, Math.PI / 2, 1000, 2000 }, ct.ABToXY4Parameter(nx, ey, a, b), new Tol(1e-9));
        }

        // ---- S14 ----

        [Fact]
        public void GpxWrittenFromAPointFileReadsBackTheSameCoordinates()
        {
            // B and L are packed DMS: 28.150512 means 28°15′05.12″.
            string points = Write("blh.txt", "P1 28.150512 113.223045 37.987\nP2 28.2 113.01 40\n");
            string gpx = Path.Combine(dir, "out.gpx");
            var gps = new 手持GPS();
            // In the waypoint template, {0} is the name, {1} latitude, {2} longitude and {3}
            // elevation.
            gps.生成添加新点后的GPS数据GPX文件(points, "<?xml version=\"1.0\"?>\n<gpx version=\"1.1\">\n</gpx>",
                "<wpt lat=\"{1}\" lon=\"{2}\"><ele>{3}</ele><name>{0}</name></wpt>", gpx);
            // B = 28°15′05.12″ is 28.251422… decimal degrees in the file
            Assert.Contains("lat=\"28.25142222", File.ReadAllText(gpx));
            // Reading converts decimal degrees back to packed DMS text, so the values match the
            // input file.
            var read = gps.读取手持GPS中点的84大地坐标(gpx);
            Assert.Equal(new[] { "P1", "28.150512", "113.223045", "37.987", "P2", "28.2", "113.01", "40" },
                read.SelectMany(p => new[] { p.点名, p.B, p.L, p.H }));
            // lat and lon read by name; a waypoint without ele or name keeps neither from the last one
            File.WriteAllText(gpx, "<?xml version=\"1.0\"?>\n<gpx><wpt lat=\"28.25\" lon=\"113.5\"><ele>37</ele><name>P1</name></wpt>"
                + "<wpt lat=\"28.5\" lon=\"113.25\"/><wpt lon=\"113.75\" lat=\"28.75\" sym=\"Flag\"><name>P3</name></wpt></gpx>");
            // 28.25° reads as 28.15 (28°15′). The second waypoint has no ele or name, so both are
            // empty; the third lists lon before lat and has an extra attribute.
            Assert.Equal(new[] { "P1", "28.15", "113.3", "37", "", "28.3", "113.15", "", "P3", "28.45", "113.45", "" },
                gps.读取手持GPS中点的84大地坐标(gpx).SelectMany(p => new[] { p.点名, p.B, p.L, p.H }));
        }

        // ---- S15 ----

        const string StationXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Survey>\r\n<A/><B/><C/>\r\n<Sets>\r\n"
            + "<Set Id=\"0\" Target=\"T0\" Dist=\"0\"/><Set Id=\"1\" Target=\"T1\" Dist=\"0\"/>\r\n"
            + "<Set Id=\"2\" Target=\"K1\" Dist=\"123.456\">\r\n"
            + "<Dir Id=\"d\" Hz=\"+45.00.00\"><PointOrPole Name=\"K0\"/></Dir>\r\n"
            + "<Obs Face=\"1\" Hz=\"10.0000\" V=\"90.0000\" SD=\"100.000\"><PointOrPole Name=\"P1\"/></Obs>\r\n"
            + "<Obs Face=\"2\" Hz=\"190.0000\" V=\"270.0000\" HD=\"99.500\"><PointOrPole Name=\"P1\"/></Obs>\r\n"
            + "<Loop Face=\"Pole\"><X/><Obs Face=\"1\" D=\"1.5\"><PointOrPole Name=\"P2\"/></Obs></Loop>\r\n"
            + "</Set>\r\n<Set Id=\"3\" Target=\"K9\" Dist=\"1\"><Dir Id=\"d\" Hz=\"+90.00.00\"><PointOrPole Name=\"K8\"/></Dir></Set>\r\n</Sets>\r\n</Survey>";

        [Fact]
        public void TotalStationXmlBecomesOneLinePerObservation()
        {
            string xml = Write("station.xml", StationXml);
            var ts = new 全站仪(xml);
            // Only Set 2 (target K1) is written, since the Sets with distance 0 produce no lines.
            // Each Obs gives one line, and the Loop gives the line starting with P.
            ts.全站仪XMLToTxtFirst();
            Assert.Equal(new[] { "K1,123.456,,,", "K0,0.00,+45.00.00,+90.00.00,0", "P1,100.000-,90.0000,+90.00.00,10.0000",
                "P1,99.500-L,270.0000,+90.00.00,190.0000", "P,,,,", "P2,0.00,+00.00.00,1.5," }, File.ReadAllLines(xml + ".txt"));
            // Overwrites the same .txt file with the last Set: K9 and its direction to K8.
            ts.全站仪XMLToTxtEnd();
            Assert.Equal(new[] { "K9,1,,,", "K8,0.00,+90.00.00,+90.00.00,0" }, File.ReadAllLines(xml + ".txt"));
        }

        [Fact]
        public void TotalStationLeavesItsInputFileAsItWas()
        {
            string xml = Write("keep.xml", StationXml);
            new 全站仪(xml).全站仪XMLToTxtAll();
            // The input is compared with the original text, character for character.
            Assert.Equal(StationXml, File.ReadAllText(xml));
        }

        // ---- S16 ----

        [Fact]
        public void NormalNumbersFromTwelveCongruentialUniforms()
        {
            var r = new 产生随机数();
            // seed 1: (2053·1 + 13849) mod 65536 = 15902
            double seed = 1;
            // Returns the new seed / 65536 and stores the new seed through ref.
            Assert.Equal(15902 / 65536.0, r.rand_01_One(ref seed), 15);
            Assert.Equal(15902, seed);
            // twelve steps from seed 1 worked by hand: 10 + 2·(Σu − 6) = 7.91534423828125
            seed = 1;
            // 10 + 2·(Σu − 6): twelve uniforms sum to variance 1 about 6.
            Assert.Equal(7.91534423828125, r.正态随机数(10, 2, ref seed), 12);
            Assert.Equal(7.91534423828125, r.一个正态随机数(10, 2, 1), 12);
            // The list starts from seed 1 and sets 均值 and 标准差, which uses n − 1, i.e. 1999.
            List<double> list = r.正态随机数(10, 2, 1, 2000);
            Assert.Equal(7.91534423828125, list[0], 12);
            // One normal draw advances the seed twelve steps, so the next draw matches the list's
            // second value.
            Assert.Equal(list[1], r.正态随机数(10, 2, ref seed), 12);   // the seed carries on
            Assert.Equal(list.Average(), r.均值, 9);
            Assert.Equal(Math.Sqrt(list.Sum(v => (v - list.Average()) * (v - list.Average())) / 1999), r.标准差, 9);
            Assert.InRange(r.均值, 9.8, 10.2);
            Assert.InRange(r.标准差, 1.8, 2.2);
        }

        [Fact]
        public void UniformIntegersCoverTheRangeOncePerCycle()
        {
            var r = new 产生随机数();
            int seed = 1;
            // Ten draws over 1..10 hit each value exactly once.
            List<int> ten = r.rand_ab_Series(1, 10, ref seed, 10);
            Assert.Equal(Enumerable.Range(1, 10), ten.OrderBy(v => v));
            seed = 1;
            // Single draws from the reset seed repeat the series in order.
            Assert.Equal(ten[0], r.rand_ab_One(1, 10, ref seed));
            Assert.Equal(ten[1], r.rand_ab_One(1, 10, ref seed));
        }
    }
}
