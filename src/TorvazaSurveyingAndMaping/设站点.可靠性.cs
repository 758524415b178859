namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class 设站点
    {
        /// <summary>
        /// 垂线可靠性
        /// </summary>
        public Baardar 垂线可靠性;

        /// <summary>
        /// 清除垂线可靠性，恢复为初值（不涉及瞄准点集）
        /// </summary>
        public void 清除垂线可靠性()
        {
            垂线可靠性 = new Baardar();
        }
    }
}
