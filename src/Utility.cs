/*
 * Scales a numeric byte string down by 1024 once per iteration, so three iterations turn
 * 1073741824 into 1, as for gigabytes.
 */
using System;
using System.Data.SqlClient;

namespace Torvaza {
    /// <summary>
    /// 工具类
    /// </summary>
    public class Utility {
        /// <summary>
        /// 将字节转化为Byte Kb Mb Gb
        /// </summary>
        /// <param name="b"></param>
        /// <param name="iteration">除以1024的次数</param>
        /// <returns></returns>
        public static decimal ConvertBytes(string b, int iteration) {
            long x = 1;
            int i = 0;
            bool isOk;
            while (i < iteration) {
                isOk = i < iteration;
                if (isOk) {
                    x *= 1024;
                }
                i++;
            }
            // Rounds to two places away from zero, so 2.345 gives 2.35. A zero or negative
            // iteration leaves the divisor at 1.
            return Math.Round(Convert.ToDecimal(b) / Convert.ToDecimal(x), 2, MidpointRounding.AwayFromZero);

        }
    }
}
