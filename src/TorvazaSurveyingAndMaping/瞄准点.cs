namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 瞄准点
    /// </summary>
    public partial class 瞄准点
    {

        /// <summary>
        /// 瞄准点
        /// </summary>
        public 瞄准点()
        {
            // These starting values are repeated in the constructor that takes a base point.
            // Change both lists together so both constructors start a target the same way.
            盘左平角 = -2;
            盘右平角 = -2;
            平角权 = 0;
            盘左竖角 = 999;
            盘右竖角 = 999;
            竖角权 = 0;
            平距 = -1;
            近似平距 = -1;
            斜距暂存 = -1;
            距离权 = 0;
            距离属性 = "";
            zc = 999;
            zi = 999;
            定向角 = -3;
            方向属性 = "";
            理论方位角 = -2;
            // Each target built this way gets its own new Point instance.
            基点 = new Point();
            清除瞄准点可靠性();
        }

        /// <summary>
        /// 瞄准点
        /// </summary>
        /// <param name="基点1">基点</param>
        public 瞄准点(Point 基点1)
        {
            清除瞄准点可靠性();
            盘左平角 = -2; 盘右平角 = -2; 平角权 = 0;
            盘左竖角 = 999;盘右竖角 = 999; 竖角权 = 0;
            平距 = -1; 斜距暂存 = -1;近似平距 = -1;距离权 = 0;距离属性 = "";
            zc = 999; zi = 999;
            定向角 = -3;方向属性 = "";
            理论方位角 = -2;
            基点 = 基点1;
        }

        /// <summary>
        /// 复制瞄准点
        /// </summary>
        /// <returns>瞄准点</returns>
        public 瞄准点 复制瞄准点()
        {
            // MemberwiseClone is shallow. Numeric fields are copied. 基点 and the three Baardar
            // fields are copied as field values, so any reference-type member stays shared with
            // the original.
            return this.MemberwiseClone() as 瞄准点;
        }

        /// <summary>
        /// 前次方向改化
        /// </summary>
        public double 前次方向改化;
        /// <summary>
        /// 前次距离改化量
        /// </summary>
        public double 前次距离改化量;
        /// <summary>
        /// 平距
        /// </summary>
        public double 平距;
        /// <summary>
        /// 斜距暂存
        /// </summary>
        public double 斜距暂存;
        /// <summary>
        /// 近似平距
        /// </summary>
        public double 近似平距;
        /// <summary>
        /// 距离属性
        /// </summary>
        public string 距离属性;
        /// <summary>
        /// 距离权
        /// </summary>
        public double 距离权;
        /// <summary>
        /// 盘左平角
        /// </summary>
        public double 盘左平角;
        /// <summary>
        /// 盘右平角
        /// </summary>
        public double 盘右平角;
        /// <summary>
        /// 平角权
        /// </summary>
        public double 平角权;
        /// <summary>
        /// 盘左竖角
        /// </summary>
        public double 盘左竖角;
        /// <summary>
        /// 盘右竖角
        /// </summary>
        public double 盘右竖角;
        /// <summary>
        /// 竖角权
        /// </summary>
        public double 竖角权;
        /// <summary>
        /// 标高
        /// </summary>
        public double 标高;
        /// <summary>
        /// 温度
        /// </summary>
        public double 温度;
        /// <summary>
        /// 大气压
        /// </summary>
        public double 大气压;
        /// <summary>
        /// 高差
        /// </summary>
        public double 高差;
        /// <summary>
        /// zc
        /// </summary>
        public double zc;
        /// <summary>
        /// zi
        /// </summary>
        public double zi;
        /// <summary>
        /// 暂用
        /// </summary>
        public double 暂用;
        /// <summary>
        /// 测距可靠性
        /// </summary>
        public Baardar 观测距离可靠性;
        /// <summary>
        /// 测角可靠性
        /// </summary>
        public Baardar 观测方向可靠性;
        /// <summary>
        /// 指标差可靠性
        /// </summary>
        public Baardar 观测垂直角可靠性;
        /// <summary>
        /// 方向属性
        /// </summary>
        public string 方向属性;
        /// <summary>
        /// 理论方位角
        /// </summary>
        public double 理论方位角;
        /// <summary>
        /// 备注
        /// </summary>
        public string 备注;
        /// <summary>
        /// 基点
        /// </summary>
        public Point 基点;
        /// <summary>
        /// 定向角
        /// </summary>
        public double 定向角;
    }
}
