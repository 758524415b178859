/*
 * Matrix helpers: a determinant by Gaussian elimination, power and transpose operators, text
 * output, diagonal extraction, in-place row operations and element-wise equality. The row
 * operations change the instance and return it, so calls can chain. The transposes build new
 * matrices, while ^ returns the input itself when the exponent is 1 or less.
 */
using System;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
	public partial class Matrix
	{
		public static double MatrixDetValue(double[,] MatrixList)
		{
			// The column count sizes both dimensions, so only the leading square block is used.
			int num = MatrixList.GetLength(1);
			double[,] array = new double[num, num];
			for (int i = 0; i < num; i++)
			{
				for (int j = 0; j < num; j++)
				{
					array[i, j] = MatrixList[i, j];
				}
			}
			int sign = 1;
			for (int k = 0; k < num; k++)
			{
				// A zero pivot is replaced by the first nonzero row below it, and each swap flips
				// the sign. For [[0,2],[3,4]] the rows swap to [[3,4],[0,2]], the sign becomes -1,
				// and the result is -(3*2) = -6.
				if (array[k, k] == 0.0)
				{
					if (k == num - 1)
					{
						return 0.0;
					}
					int swapRow = k + 1;
					while (array[swapRow, k] == 0.0)
					{
						if (swapRow == num - 1)
						{
							return 0.0;
						}
						swapRow++;
					}
					for (int t = k; t < num; t++)
					{
						double temp = array[k, t];
						array[k, t] = array[swapRow, t];
						array[swapRow, t] = temp;
					}
					sign *= -1;
				}
				for (int v = num - 1; v > k; v--)
				{
					// The factor is read before the row changes, because the inner loop overwrites
					// array[v,k] at w = k.
					double factor = array[v, k];
					for (int w = k; w < num; w++)
					{
						array[v, w] -= array[k, w] * (factor / array[k, k]);
					}
				}
			}
			double product = 1.0;
			for (int n = 0; n < num; n++)
			{
				if (array[n, n] == 0.0)
				{
					return 0.0;
				}
				product *= array[n, n];
			}
			return sign * product;
		}

		public static Matrix operator ^(Matrix mtx, float val)
		{
			if (mtx.rows != mtx.cols)
			{
				MessageBox.Show("The matrix is not square.");
				return null;
			}
			Matrix matrix = mtx;
			// Repeated multiplication: val 3 runs i = 1 and 2, which gives mtx*mtx*mtx.
			for (int i = 1; i < val; i++)
			{
				matrix = matrix * mtx;
			}
			return matrix;
		}

		public static Matrix operator ~(Matrix A)
		{
			Matrix matrix = new Matrix(A.cols, A.rows);
			for (int i = 0; i < A.rows; i++)
			{
				for (int j = 0; j < A.cols; j++)
				{
					matrix[j, i] = A[i, j];
				}
			}
			return matrix;
		}

		public static Matrix MatrixTurn(Matrix mtx)
		{
			Matrix matrix = new Matrix(mtx.cols, mtx.rows);
			for (int i = 0; i < mtx.rows; i++)
			{
				for (int j = 0; j < mtx.cols; j++)
				{
					matrix[j, i] = mtx[i, j];
				}
			}
			return matrix;
		}

		public Matrix MatrixTurn()
		{
			Matrix matrix = new Matrix(Col, Row);
			for (int i = 0; i < Row; i++)
			{
				for (int j = 0; j < Col; j++)
				{
					matrix[j, i] = elements[i, j];
				}
			}
			return matrix;
		}

		public static string 输出矩阵(Matrix x, int n)
		{
			string text = "";
			double num;
			for (int i = 0; i < x.rows; i++)
			{
				for (int j = 0; j < x.cols; j++)
				{
					// Each value is rounded to n decimals and goes both to the returned text and
					// to the console.
					num = Math.Round(x[i, j], n);
					text = text + num.ToString("G32") + " ";
					num = Math.Round(x[i, j], n);
					Console.Write(num.ToString("G32") + " ");
				}
				Console.WriteLine();
				text += "\r\n";
			}
			Console.WriteLine();
			text += "\r\n";
			return text;
		}

		/// <summary>
		/// 二维数组各元素转为字符串（一元素一格）
		/// </summary>
		public static string[,] 到String矩阵(double[,] x)
		{
			string[,] text = new string[x.GetLength(0), x.GetLength(1)];
			for (int i = 0; i < x.GetLength(0); i++)
			{
				for (int j = 0; j < x.GetLength(1); j++)
				{
					text[i, j] = x[i, j].ToString();
				}
			}
			return text;
		}

		public static Matrix 查看方阵对角线元素(Matrix x)
		{
			// Reads x[i,i] for each row, so x needs at least as many columns as rows.
			double[] array = new double[x.rows];
			for (int i = 0; i < x.rows; i++)
			{
				array[i] = x[i, i];
			}
			return array;
		}

		public Matrix Exchange(int i, int j)
		{
			for (int k = 0; k < Col; k++)
			{
				double num = elements[i, k];
				elements[i, k] = elements[j, k];
				elements[j, k] = num;
			}
			return this;
		}

		private Matrix MultiplyRow(int row, double factor)
		{
			for (int i = 0; i < Col; i++)
			{
				elements[row, i] *= factor;
			}
			return this;
		}

		/// <summary>
		/// Adds factor times sourceRow to targetRow in place, and sourceRow stays unchanged.
		/// </summary>
		private Matrix AddRowMultiple(int targetRow, int sourceRow, double factor)
		{
			for (int i = 0; i < Col; i++)
			{
				elements[targetRow, i] += elements[sourceRow, i] * factor;
			}
			return this;
		}

		public static bool operator ==(Matrix lmtx, Matrix rmtx)
		{
			// object.Equals gives true when both are null and false when only one is, before it
			// calls Equals.
			return object.Equals(lmtx, rmtx);
		}

		public static bool operator !=(Matrix lmtx, Matrix rmtx)
		{
			return !(lmtx == rmtx);
		}

		public override bool Equals(object obj)
		{
			Matrix matrix = (Matrix)obj;
			bool result;
			if (rows != matrix.rows || cols != matrix.cols)
			{
				result = false;
				return result;
			}
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					// Elements are compared as exact doubles, with no tolerance.
					if (this[i, j] != matrix[i, j])
					{
						result = false;
						return result;
					}
				}
			}
			result = true;
			return result;
		}
	}
}
