namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 测绘相关的常量类
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// 弧度变秒的常值
        /// </summary>
        public static double 弧度变秒 = 206264.80624709636;
        /// <summary>
        /// 弧度变分的常值
        /// </summary>
        public static double 弧度变分 = 3437.7467707849396;
        /// <summary>
        /// 弧度变度的常值
        /// </summary>
        public static double 弧度变度 = 57.29577951308232;
        
        /// <summary>
        /// 微小的数
        /// </summary>
        public const double Teeny = 1e-10;
        /// <summary>
        /// 秒与弧度的换算常数
        /// </summary>
        public const double P206265 = 206264.806247096;
        /// <summary>
        /// 地球平均半径（千米）
        /// </summary>
        public const double EarthRadiiKm = 6371;
        /// <summary>
        /// 大气折光系数
        /// </summary>
        public static double AtmosphereRefractionCoefficient
        {
            // This property and the public field k are the same storage, so a write through either
            // changes refraction for every caller process-wide.
            get { return k; }
            set { k = value; }
        }
        /// <summary>
        /// The default 0.14 is used until something assigns a new value.
        /// </summary>
        public static double k = 0.14;//大气折光系数
    }
}
