namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 设站计算的常量
    /// </summary>
    public static class TorvazaStation
    {
        /// <summary>
        /// 设站点到诸点方位角水平角计算结果中，站点名后的分隔文本
        /// </summary>
        public const string 站点到诸点方位角水平角计算节点 = ":";
    }
}
