namespace Torvaza.TorvazaSurveyingAndMaping
{
    public class ErrorEquation
    {
        /// <summary>
        /// Each array starts as a one-element array holding 0.0, so no field is null right after
        /// construction; any other size has to come from assigning a new array.
        /// </summary>
        public ErrorEquation() 
            { 
                this.Pm1 = new double[1];
                this.Amn = new double[1];
                this.Lm1 = new double[1];
                this.ATPA = new double[1];
                this.ATPL = new double[1];
                this._ATPA = new double[1];
                this.dx = new double[1];
                this.powerMatlab = new double[1];
            }

        /// <summary>
        /// 公式权对角矩阵
        /// </summary>
        public double[] Pm1;
        /// <summary>
        /// 公式系数矩阵
        /// </summary>
        public double[] Amn;
        /// <summary>
        /// 闭合公式的值 数组
        /// </summary>
        public double[] Lm1;
        /// <summary>
        /// None of these four arrays gets a size or layout here beyond the single zeroed element
        /// set by the constructor.
        /// </summary>
        public double[] ATPA;
        public double[] ATPL;
        public double[] _ATPA;
        public double[] dx;
        /// <summary>
        /// matlab计算数组
        /// </summary>
        public double[] powerMatlab;


    }
}
