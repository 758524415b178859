/*
 * Generates pseudo-random numbers with the linear congruential step seed = (2053 × seed + 13849)
 * mod 65536, and seed / 65536 gives a uniform value in [0, 1). Normal values come from summing 12
 * such uniforms, since a sum of 12 U(0,1) values has mean 6 and variance 1. Integers on [a, b] use
 * a separate generator that multiplies by 5 and rejects values out of range. Generator state
 * travels through the seed arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
	public class 产生随机数
	{
		private int 乘数;
		/// <summary>
		/// 随机种子常数 C
		/// 下式中的C,一般取为彼此互不相等而又略大于0的某个正整数,故C也叫增值。如13849,21781,51828等等
		/// </summary>
		private int 增值;
		private int 模数;
		private int 求和个数;
		private double 样本均值;
		private double 样本标准差;

		public double 均值
		{
			get
			{
				return 样本均值;
			}
		}

		public double 标准差
		{
			get
			{
				return 样本标准差;
			}
		}

		public 产生随机数()
		{
			乘数 = 2053;
			增值 = 13849;
			模数 = 65536; // 2的16次幂值
			求和个数 = 12;
		}

		/// <summary>
		/// 由12个均匀分布随机数之和 S 计算正态随机数 N = 均值 + 标准差*(S – 6)
		/// </summary>
		public double 正态随机数(double 均值, double 标准差, ref double 种子)
		{
			double 和 = 0.0D;

			for (int j = 0; j < 求和个数; j++)
			{
				// For example, seed 0 becomes 13849, which adds about 0.211 to the sum. The new
				// seed is passed back through ref.
				种子 = 乘数 * 种子 + 增值;
				种子 = 种子 % 模数; //其中C为增值;P为模数;
				和 = 和 + 种子 / 模数;
			}

			return 均值 + 标准差 * (和 - 6.0D);
		}

		public List<double> 正态随机数(double 均值, double 标准差, double 种子, int 随机数个数)
		{
			List<double> ListRandomNum = new List<double>();

			for (int i = 0; i < 随机数个数; i++)
			{
				double uu1 = 0.0D;
				for (int j = 0; j < 求和个数; j++)
				{
					种子 = 乘数 * 种子 + 增值;
					种子 = 种子 % 模数; //其中C为增值;P为模数;
					uu1 = uu1 + 种子 / 模数;
				}                               //由12个均匀分布随机数之和 S，取N = 均值 + 标准差*(S – 6) 产生正态随机数;
				uu1 = 均值 + 标准差 * (uu1 - 6.0D);

				ListRandomNum.Add(uu1);
			}

			样本均值 = ListRandomNum.Average();
			// This uses an n − 1 divisor, and 离差平方 reads 样本均值, so the mean must be set first. One
			// value gives 0/0 = NaN, and zero values make Average throw.
			样本标准差 = Math.Sqrt(ListRandomNum.Sum(x => 离差平方(x)) / (ListRandomNum.Count - 1));

			return ListRandomNum;
		}
		/// <summary>
		/// 使用毫秒数作为(乘同余)随机算法的随机种子循环产生正态分布随机数个数
		/// </summary>
		public List<double> 正态随机数(double 均值, double 标准差, int 随机数个数)
		{
			// Millisecond ranges over 0–999, so this overload can start at most 1000 distinct
			// sequences.
			double 种子 = DateTime.Now.Millisecond;
			List<double> ListRandomNum = 正态随机数(均值, 标准差, 种子, 随机数个数);
			return ListRandomNum;
		}

		/// <summary>
		/// 伪随机算法。用乘同余法产生U(0,1)随机数。设序列的长度无限在 0 和 1 之间，没有相关性（一般来讲，均匀分布的随机数列，随机变量小于等于x的概率区域在[0, 1]的概率值为x。）
		/// </summary>
		public double rand_01_One(ref double 种子)
		{
			种子 = (long)((uint)种子 % 模数);
			种子 = 乘数 * 种子 + 增值;
			种子 = (long)((uint)种子 % 模数);
			return 种子 / 模数;
		}

		public List<double> rand_01_Series(ref double 种子, int 个数)
		{
			List<double> ListRandomNum = new List<double>();

			for (int i = 0; i < 个数; i++)
			{
				种子 = 乘数 * 种子 + 增值;
				种子 = (long)((uint)种子 % 模数);

				ListRandomNum.Add(种子 / 模数);
			}

			return ListRandomNum;
		}

		/// <summary>
		/// 重复抽样产生[a,b]上均匀分布随机数
		/// </summary>
		public int rand_ab_One(int a, int b, ref int 种子)
		{
			// k is the smallest power of two that is at least ss and at least 2. For a = 1 and b =
			// 10, k is 16 and s1 is 64, so ss1 / 4 + a spans 1..16 and values above 10 are
			// rejected.
			int ss = b - a + 1;
			int k = 2;

			while (k < ss)
			{
				k = k + k;
			}

			int s1 = 4 * k;
			int ss1 = 种子;
			int r = 0;

			do
			{
				ss1 = 5 * ss1;
				ss1 = ss1 % s1;
				k = ss1 / 4 + a;

				if (k <= b)
				{
					r = k;
					break;
				}
			} while (true);

			// The last state is written back, so the next call continues the sequence.
			种子 = ss1;
			return r;
		}

		public List<int> rand_ab_Series(int a, int b, ref int 种子, int 个数)
		{
			List<int> ListRandomNum = new List<int>();

			int ss = b - a + 1;
			int k = 2;

			while (k < ss)
			{
				k = k + k;
			}

			int s1 = 4 * k;
			int ss1 = 种子;
			int r = 0;

			while (r < 个数)
			{
				ss1 = 5 * ss1;
				ss1 = ss1 % s1;
				k = ss1 / 4 + a;

				if (k <= b)
				{
					ListRandomNum.Add(k);
					r = r + 1;
				}
			}

			种子 = ss1;
			return ListRandomNum;
		}


		private double 离差平方(double a)
		{
			return (a - 样本均值) * (a - 样本均值);
		}

		/// <summary>
		/// 由基本样本判断产生的系列里面的单个随机数
		/// </summary>
		public double 一个正态随机数(double 均值, double 标准差, double 种子)
		{
			// The seed is passed by value, so the caller's seed does not advance and equal seeds
			// give equal results.
			double 和 = 0.0D;

			for (int j = 0; j < 求和个数; j++)
			{
				种子 = 乘数 * 种子 + 增值;
				种子 = 种子 % 模数; //其中C为增值;P为模数;
				和 = 和 + 种子 / 模数;
			}

			return 均值 + 标准差 * (和 - 6.0D);
		}

		public double 一个正态随机数(double 均值, double 标准差)
		{
			double 种子 = DateTime.Now.Millisecond;
			return 一个正态随机数(均值, 标准差, 种子);
		}
	}
}
