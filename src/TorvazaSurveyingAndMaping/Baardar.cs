/*
 * Two mutable value types with only public fields and no methods, so each copy is independent and
 * any range or consistency rules fall to whatever code fills them.
 */
namespace Torvaza.TorvazaSurveyingAndMaping
{
    public struct Baardar
    {
        public string 起点名;
        public string 终点名;
        public double v;
        public double qvv;
        public double 观测值统计量;
        public double 内可靠性;
        public double 外可靠性;
        public double 观测值多余分量;
        public double 粗差下界值;
    }

    /// <summary>
    /// Both sides pair an int point number with a bool flag for that same side.
    /// </summary>
    public struct 两起算点
    {
        public int 左起算点号;
        public int 右起算点号;
        public bool 左点是控制点;
        public bool 右点是控制点;
        public double 最优起算边;
        public double 最优起算边平差值;
    }
}
