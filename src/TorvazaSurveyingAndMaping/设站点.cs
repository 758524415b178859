using System.Collections.Generic;
namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class 设站点
    {
        public 设站点()
        { 瞄准点集 = new List<瞄准点>(); 基点 = new Point();清除垂线可靠性(); 定向角均值 = -3; }
        public 设站点(Point 基点1)
        {
            清除垂线可靠性(); 瞄准点集 = new List<瞄准点>(); 基点 = 基点1; 定向角均值 = -3;
        }

        /// <summary>
        /// 复制设站点
        /// </summary>
        /// <returns></returns>
        public 设站点 复制设站点()
        {
            // The clone gets its own 瞄准点集 holding copies of the targets, so adding, removing or
            // editing targets through one station does not show in the other.
            设站点 copy = this.MemberwiseClone() as 设站点;
            copy.瞄准点集 = 瞄准点集?.ConvertAll(item => item.复制瞄准点());
            return copy;
        }
        /// <summary>
        /// Each station is copied with its own target list. A null argument throws in foreach.
        /// </summary>
        public static List<设站点> 复制设站点集(List<设站点> 设站点集)
        {
            List<设站点> temp = new List<设站点>();
            foreach (设站点 item in 设站点集)
            {
                temp.Add(item.复制设站点());
            }
            return temp;
        }
        /// <summary>
        /// This gives the same result as 复制设站点集.
        /// </summary>
        public static List<设站点> CopyList(List<设站点> 设站点集)
        {
            List<设站点> temp = new List<设站点>();
            设站点 临时设站点 = new 设站点();
            foreach (设站点 item in 设站点集)
            {
                临时设站点 = item.复制设站点();
                temp.Add(临时设站点);
            }
            return temp;
        }
        /// <summary>
        /// 光心高
        /// </summary>
        public double 仪器高;
        /// <summary>
        /// 瞄准点集
        /// </summary>
        public List<瞄准点> 瞄准点集;

        /// <summary>
        /// 基点
        /// </summary>
        public Point 基点;
        public double 定向角均值;
        public double m;
        public int n;
        public double u;
        public double M;
    }
}
