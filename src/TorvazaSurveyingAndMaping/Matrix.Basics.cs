/*
 * Holds the matrix helpers: a determinant by Gaussian elimination with full pivoting, a trace, an
 * element-wise column scaling, identity and zero builders, symmetry and shape checks, element
 * rounding, text output and a one-by-one to scalar conversion. Det, MUL and MatrixTrace stop the
 * whole process when their shape check fails. All of them read or write the elements array
 * directly, indexed as [row, column].
 */
using System;
using System.Diagnostics;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    #region 矩阵类
    /// <summary> 矩阵类 </summary>
    public partial class Matrix
    {
        /// <summary> 返回矩阵值 </summary>
        /// <param name="a">矩阵</param>
        /// <returns></returns>
        public static double Det(Matrix a)
        {
            // The elimination works on a copy, so the caller's matrix is left as it was. For a
            // one-by-one matrix the loop is skipped and the single element is returned.
            a = new Matrix(a);
            int n = a.rows;
            int pivotRow = 0;
            int pivotCol = 0;
            double det;
            double sign;
            double max;
            double temp;

            // Any non-square input prints a message and ends the process with exit code 0, so no
            // value is returned to the caller.
            if (a.rows != a.cols)
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }

            sign = 1d;
            det = 1d;
            for (int k = 0; k < n - 1; k++)
            {
                max = 0d;
                // Searches the whole lower-right block from row k and column k for the largest
                // absolute value. Because the test is >=, a later entry that ties the maximum
                // wins, and the first entry always qualifies because max starts at 0.
                for (int l = k; l < n; l++)
                {
                    for (int m = k; m < n; m++)
                    {
                        if (Math.Abs(a.elements[l, m]) >= max)
                        {
                            max = Math.Abs(a.elements[l, m]);
                            pivotRow = l;
                            pivotCol = m;
                        }
                    }
                }

                // A pivot too small to change 1 when added to it, such as 1e-17, is treated as
                // zero. The determinant is then reported as 0 at once.
                if (max + 1d == 1d)
                {
                    det = 0d;
                    // 这里不应该输出，但是修改了也没有用，表示两行才向量线性相关，系数矩阵的行列式为0
                    Console.WriteLine(det.ToString());
                    return det;
                }

                // Each row swap and each column swap flips the sign once. For [[1,2],[3,4]] the
                // pivot 4 is at (1,1). Both swaps then give [[4,3],[2,1]] with the sign back at
                // +1. The reduction leaves 1-0.5*3 = -0.5 at the bottom right, so the result is
                // 4*(-0.5) = -2.
                if (pivotRow != k)
                {
                    sign = -sign;
                    for (int t = k; t < n; t++)
                    {
                        temp = a.elements[k, t];
                        a.elements[k, t] = a.elements[pivotRow, t];
                        a.elements[pivotRow, t] = temp;
                    }
                }

                if (pivotCol != k)
                {
                    sign = -sign;
                    for (int w = k; w < n; w++)
                    {
                        temp = a.elements[w, pivotCol];
                        a.elements[w, pivotCol] = a.elements[w, k];
                        a.elements[w, k] = temp;
                    }
                }

                det = det * a.elements[k, k];
                // Only the columns right of k are updated. Column k below the pivot is never read
                // again, so it is left unreduced.
                for (int y = k + 1; y < n; y++)
                {
                    temp = a.elements[y, k] / a.elements[k, k];
                    for (int x = k + 1; x < n; x++)
                    {
                        a.elements[y, x] = a.elements[y, x] - temp * a.elements[k, x];
                    }
                }
            }

            det = sign * det * a.elements[n - 1, n - 1];
            return det;
        }

        /// <summary>
        /// Scales column j of A by B's first-row element in column j, giving a new A-shaped matrix.
        /// Only the column counts are compared, and B's other rows are ignored.
        /// </summary>
        public static Matrix MUL(Matrix A, Matrix B)
        {
            if (A.cols != B.cols)
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }

            Matrix k = new Matrix(A.rows, A.cols);
            for (int i = 0; i < A.rows; i++)
            {
                for (int j = 0; j < A.cols; j++)
                {
                    k.elements[i, j] = B.elements[0, j] * A.elements[i, j];
                }
            }

            return k;
        }

        /// <summary> 返回矩阵的迹 </summary>
        /// <param name="a">矩阵</param>
        /// <returns></returns>
        public double MatrixTrace(Matrix a)
        {
            double b = 0.0;

            if (a.rows != a.cols) // 不是方阵
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }
            for (int i = 0; i < a.rows; i++)
            {
                b += a.elements[i, i];
            }

            return b;
        }

        public static Matrix Eye(int n)
        {
            Matrix a = new Matrix(n, n);
            for (int i = 0; i < n; i++)
            {
                a.elements[i, i] = 1d;
            }
            return a;
        }

        public static Matrix Zero(int n)
        {
            Matrix a = new Matrix(n, n);
            return a;
        }

        public static Matrix Zero(int m, int n)
        {
            Matrix a = new Matrix(m, n);
            return a;
        }

        public int Row
        {
            get
            {
                return rows;
            }
        }

        public int Col
        {
            get
            {
                return cols;
            }
        }

        public bool IsSquare()
        {
            return rows == cols;
        }

        public bool IsSymmetric()
        {
            if (rows != cols)
            {
                return false;
            }
            for (int i = 0; i < rows; i++)
            {
                // Only the upper triangle is walked, and each pair is compared once with exact
                // floating-point equality.
                for (int j = i + 1; j < cols; j++)
                {
                    if (elements[i, j] != elements[j, i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override string ToString()
        {
            string s = "";
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // Each element is followed by a tab, and each row ends with a CRLF.
                    s = s + string.Format("{0}\t", elements[i, j]);
                }
                s = s + "\r\n";
            }
            return s;
        }

        /// <summary>
        /// Rounds a in place to d decimal places and returns the same instance, so the caller's
        /// matrix is changed.
        /// </summary>
        public Matrix MatrixElemRound(Matrix a, int d)
        {
            for (int i = 0; i < a.rows; i++)
            {
                for (int j = 0; j < a.cols; j++)
                {
                    a.elements[i, j] = Math.Round(a.elements[i, j], d);
                }
            }
            return a;
        }

        public double ToDouble()
        {
            // The one-by-one check runs only in debug builds. Elsewhere, element [0,0] is returned
            // whatever the shape.
            Debug.Assert(Row == 1 && Col == 1);
            return elements[0, 0];
        }
    }
    #endregion
}
