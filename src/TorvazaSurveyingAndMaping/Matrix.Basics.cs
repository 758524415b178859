using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    #region 矩阵类
    /// <summary> 矩阵类 </summary>
    public partial class Matrix
    {
        /// <summary> 返回矩阵值 </summary>
        /// <param name="a">矩阵</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Det(Matrix a)
        {
            // The elimination works on a copy, so the caller's matrix is left as it was. For a
            // one-by-one matrix the loop is skipped and the single element is returned.
            a = new Matrix(a);
            int n = a.pLvTKFhRj6;
            int pivotRow = 0;
            int pivotCol = 0;
            double det;
            double sign;
            double max;
            double temp;

            if (a.pLvTKFhRj6 != a.FsJTxC8eZj)
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }

            sign = 1d;
            det = 1d;
            // Full pivoting: each step takes the largest remaining element, wherever it sits, as
            // the pivot. Each row swap and each column swap flips the sign. Example: [[1,2],[3,4]]
            // picks 4, and both swaps give [[4,3],[2,1]] with the sign back at +1. Then 1 -
            // (2/4)*3 = -0.5, and the result is 4 * -0.5 = -2.
            for (int k = 0; k < n - 1; k++)
            {
                max = 0d;
                for (int l = k; l < n; l++)
                {
                    for (int m = k; m < n; m++)
                    {
                        // Because of >=, ties go to the last matching element in scan order, and
                        // an all-zero block still sets a pivot position.
                        if (Math.Abs(a.jj2TGoAwDD[l, m]) >= max)
                        {
                            max = Math.Abs(a.jj2TGoAwDD[l, m]);
                            pivotRow = l;
                            pivotCol = m;
                        }
                    }
                }

                // The pivot counts as zero when adding it to 1 leaves 1 unchanged, so the largest
                // remaining element is below double precision relative to one. The whole remaining
                // block is then that small, and the result is 0.
                if (max + 1d == 1d)
                {
                    det = 0d;
                    // 这里不应该输出，但是修改了也没有用，表示两行才向量线性相关，系数矩阵的行列式为0
                    Console.WriteLine(det.ToString());
                    return det;
                }

                if (pivotRow != k)
                {
                    sign = -sign;
                    // Columns before k are no longer read, so only columns from k on are swapped.
                    for (int t = k; t < n; t++)
                    {
                        temp = a.jj2TGoAwDD[k, t];
                        a.jj2TGoAwDD[k, t] = a.jj2TGoAwDD[pivotRow, t];
                        a.jj2TGoAwDD[pivotRow, t] = temp;
                    }
                }

                if (pivotCol != k)
                {
                    sign = -sign;
                    for (int w = k; w < n; w++)
                    {
                        temp = a.jj2TGoAwDD[w, pivotCol];
                        a.jj2TGoAwDD[w, pivotCol] = a.jj2TGoAwDD[w, k];
                        a.jj2TGoAwDD[w, k] = temp;
                    }
                }

                // The pivot now sits on the diagonal, and its product over all steps gives the
                // determinant up to sign.
                det = det * a.jj2TGoAwDD[k, k];
                for (int y = k + 1; y < n; y++)
                {
                    temp = a.jj2TGoAwDD[y, k] / a.jj2TGoAwDD[k, k];
                    // Column k below the diagonal is not cleared, because later pivot searches
                    // start at k+1 and never read it.
                    for (int x = k + 1; x < n; x++)
                    {
                        a.jj2TGoAwDD[y, x] = a.jj2TGoAwDD[y, x] - temp * a.jj2TGoAwDD[k, x];
                    }
                }
            }

            // The last diagonal element is the final pivot, which the loop never multiplies in.
            det = sign * det * a.jj2TGoAwDD[n - 1, n - 1];
            return det;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix MUL(Matrix A, Matrix B)
        {
            if (A.FsJTxC8eZj != B.FsJTxC8eZj)
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }

            Matrix k = new Matrix(A.pLvTKFhRj6, A.FsJTxC8eZj);
            for (int i = 0; i < A.pLvTKFhRj6; i++)
            {
                for (int j = 0; j < A.FsJTxC8eZj; j++)
                {
                    k.jj2TGoAwDD[i, j] = B.jj2TGoAwDD[0, j] * A.jj2TGoAwDD[i, j];
                }
            }

            return k;
        }

        /// <summary> 返回矩阵的迹 </summary>
        /// <param name="a">矩阵</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double MatrixTrace(Matrix a)
        {
            double b = 0.0;

            // Only a square matrix has a trace. For any other shape the process exits.
            if (a.pLvTKFhRj6 != a.FsJTxC8eZj) // 不是方阵
            {
                Console.WriteLine("error!");
                Environment.Exit(0);
            }
            for (int i = 0; i < a.pLvTKFhRj6; i++)
            {
                b += a.jj2TGoAwDD[i, i];
            }

            return b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix Eye(int n)
        {
            Matrix a = new Matrix(n, n);
            for (int i = 0; i < n; i++)
            {
                // A new Matrix is relied on to start at zero, so only the diagonal is set.
                a.jj2TGoAwDD[i, i] = 1d;
            }
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix Zero(int n)
        {
            Matrix a = new Matrix(n, n);
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix Zero(int m, int n)
        {
            Matrix a = new Matrix(m, n);
            return a;
        }

        public int Row
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pLvTKFhRj6;
            }
        }

        public int Col
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FsJTxC8eZj;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSquare()
        {
            return pLvTKFhRj6 == FsJTxC8eZj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSymmetric()
        {
            if (pLvTKFhRj6 != FsJTxC8eZj)
            {
                return false;
            }
            for (int i = 0; i < pLvTKFhRj6; i++)
            {
                // Starting at j = i + 1 checks each off-diagonal pair once and skips the diagonal.
                // The comparison is exact, with no tolerance.
                for (int j = i + 1; j < FsJTxC8eZj; j++)
                {
                    if (jj2TGoAwDD[i, j] != jj2TGoAwDD[j, i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            string s = "";
            for (int i = 0; i < pLvTKFhRj6; i++)
            {
                for (int j = 0; j < FsJTxC8eZj; j++)
                {
                    s = s + string.Format("{0}\t", jj2TGoAwDD[i, j]);
                }
                // Each row ends with a tab before the line break.
                s = s + "\r\n";
            }
            return s;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix MatrixElemRound(Matrix a, int d)
        {
            for (int i = 0; i < a.pLvTKFhRj6; i++)
            {
                for (int j = 0; j < a.FsJTxC8eZj; j++)
                {
                    a.jj2TGoAwDD[i, j] = Math.Round(a.jj2TGoAwDD[i, j], d);
                }
            }
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ToDouble()
        {
            // The size is checked only in debug builds.
            Debug.Assert(Row == 1 && Col == 1);
            return jj2TGoAwDD[0, 0];
        }
    }
    #endregion
}
