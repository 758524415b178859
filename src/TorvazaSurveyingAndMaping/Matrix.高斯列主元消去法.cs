/*
 * Works in place on a square Matrix and returns the same object. Two routines reduce it to upper
 * triangular form by forward elimination, the first swapping in the largest-magnitude row for each
 * column first. invertMatrix turns it into its inverse by Gauss-Jordan elimination with row
 * pivoting, returning null on an exactly zero pivot.
 */
#pragma warning disable

namespace Torvaza.TorvazaSurveyingAndMaping
{
	public partial class Matrix
	{
		/// <summary> 高斯列主元消去法 </summary>
		/// <param name="a"> 矩阵 </param>
		public static Matrix 高斯列主元消去法求逆(Matrix a)
		{
			int n = a.rows;  //结果矩阵的行数
			int k = 0;

			for (int i = 0; i <= n - 2; i++)
			{
				k = i;
				for (int j = i; j <= n - 1; j++)
				{
					// Strict comparison keeps the first row on ties.
					if (System.Math.Abs(a[j, i]) > System.Math.Abs(a[k, i]))
					{
						k = j;
					}
				}
				if (k != i)
				{
					for (int j = 0; j <= n - 1; j++)
					{
						double t = a[i, j];
						a[i, j] = a[k, j];
						a[k, j] = t;
					}
				}

				for (int j = i + 1; j <= n - 1; j++)
				{
					// Columns left of i are already zero in both rows, so the update starts at m =
					// i.
					double dbs = a[j, i] / a[i, i];
					for (int m = i; m <= n - 1; m++)
					{
						a[j, m] -= dbs * a[i, m];
					}
				}
			}
			return a;
		}

		public static Matrix 高斯列主元消去法求逆1(Matrix a)
		{
			int n = a.rows;
			for (int i = 0; i < n - 1; i++)
			{
				//逐行消元
				for (int j = i + 1; j < n; j++)
				{
					//消共有因子
					double p = a[j, i] / a[i, i];
					for (int k = i; k < n; k++)
					{
						a[j, k] -= a[i, k] * p;
					}
				}

			}
			return a;
		}

		//获取矩阵的逆矩阵
		/// <summary>
		/// 用高斯约当法列主元消去法求逆，方阵
		/// </summary>
		public static Matrix invertMatrix(Matrix A)
		{
			int n;
			int i;
			int j;
			int k;
			int[] js;


			n = A.rows;
			js = new int[n];
			for (i = 0; i < n; i++)
			{
				js[i] = i;
			}
			for (k = 0; k < n; k++)
			{
				i = k;
				for (j = k + 1; j < n; j++)
				{
					if (System.Math.Abs(A[j, k]) > System.Math.Abs(A[i, k]))
					{
						i = j;
					}
				}
				js[k] = i;
				// On a zero pivot the matrix has no inverse, and null is returned.
				if (A[i, k] == 0.0)
				{
					return null;
				}
				if (i != k)
				{
					for (j = 0; j < n; j++)
					{
						double ws;
						ws = A[k, j];
						A[k, j] = A[i, j];
						A[i, j] = ws;
					}
				}

				// The pivot slot stores its own reciprocal, so the inverse builds up in the same
				// storage as A.
				double ajj = 1 / A[k, k];
				A[k, k] = ajj;
				for (j = 0; j < n; j++)
				{
					if (j != k)
					{
						A[k, j] = A[k, j] * ajj;
					}
				}
				for (i = 0; i < n; i++)
				{
					if (i != k)
					{
						for (j = 0; j < n; j++)
						{
							if (j != k)
							{
								A[i, j] = A[i, j] - A[i, k] * A[k, j];
							}
						}
					}
				}
				for (i = 0; i < n; i++)
				{
					if (i != k)
					{
						A[i, k] = -A[i, k] * ajj;
					}
				}
			}
			// Each row swap at step k is undone as a swap of columns k and js[k], in reverse
			// order; js[n-1] is always n-1.
			for (k = n - 2; k >= 0; k--)
			{
				i = js[k];
				if (i != k)
				{
					double ws;
					for (j = 0; j < n; j++)
					{
						ws = A[j, k];
						A[j, k] = A[j, i];
						A[j, i] = ws;
					}
				}
			}
			return A;
		}
	}
}
