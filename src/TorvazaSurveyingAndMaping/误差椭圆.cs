/*
 * Two public-field structs that name a start point and an end point both by int number and by
 * string name.
 */
namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// Nothing here keeps each number in step with its name, so callers must set both.
    /// </summary>
    public struct 误差椭圆
    {
        public int 起点号;
        public string 起点名;
        public int 终点号;
        public string 终点名;
        public double Mx;
        public double My;
        public double Md;
        public double E;
        public double F;
        public double Q;

    }

    public struct 边始终点
    {
        public string 起点名;
        public string 终点名;
        public int 起点号;
        public int 终点号;

    }
}
