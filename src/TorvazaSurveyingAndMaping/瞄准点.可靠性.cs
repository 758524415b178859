namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class 瞄准点
    {
        /// <summary>
        /// 清除瞄准点可靠性，测距、测角、指标差可靠性恢复为初值
        /// </summary>
        public void 清除瞄准点可靠性()
        {
            观测距离可靠性 = new Baardar();
            观测方向可靠性 = new Baardar();
            观测垂直角可靠性 = new Baardar();
        }
    }
}
