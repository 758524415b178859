using System;
using Torvaza.TorvazaSurveyingAndMaping;

namespace Torvaza.Example
{
    /// <summary>
    /// Calls a few of the library's jobs the way a caller would and prints their results.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // S1: the inverse of a matrix (! is Matrix's inverse operator).
            Matrix a = new double[,] { { 4, 7 }, { 2, 6 } };
            Console.WriteLine("Inverse of [[4,7],[2,6]]:");
            Console.Write((!a).ToString());

            // S3/S4: azimuth (as DpMS) and distance from A(1000, 1000) to B(1100, 1100).
            SimpleSurveyCompute sc = new SimpleSurveyCompute();
            double azimuth = sc.AzimuthAngle(1000, 1000, 1100, 1100);
            Console.WriteLine("Azimuth A->B: {0} (DpMS), distance: {1:F3} m",
                sc.RadinToDpMS(azimuth, 4), sc.TwoPointDistance(1000, 1000, 1100, 1100));

            // S10: Gauss projection of B 39°54′00″, L 116°28′00″ on Xi'an 1980, 6° zones.
            string[] nxEy = new GeodeticSurvey().BLToNxEyNew1("80", "6", 39.5400, 116.2800);
            Console.WriteLine("Gauss projection (80, 6° zone): Nx {0}, Ey {1}", nxEy[0], nxEy[1]);

            // S9: the map sheet numbers of that point at every scale.
            foreach (string sheet in sc.计算全部图幅号(116.2800, 39.5400))
            {
                Console.WriteLine(sheet);
            }
        }
    }
}
