/*
 * Inverts a square matrix by Gauss-Jordan elimination with full pivoting, in two variants that
 * differ only in how near-zero elements are treated during the pivot search. Each variant works on
 * a new Matrix built from the argument and builds the inverse in that matrix. It records the row
 * and column of each step's pivot in i_row and i_column, then reverses those swaps in the opposite
 * order at the end. If a pivot's magnitude vanishes when added to 1.0, the inversion stops: a
 * message box is shown and null is returned.
 */
using System;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// Matrix 的摘要说明。
    /// 矩阵类(运算，约当法求逆，最小二乘)
    /// 整理日期：2011年07月08日
    /// </summary>
    public partial class Matrix
    {
        #region 约当法求逆

        /// <summary>
        /// 约当法求逆
        /// </summary>
        //===========================================================
        public static Matrix 约当法求逆0(Matrix aa)
        //===========================================================
        {
            Matrix a = new Matrix(aa);
            // nn comes from rows alone, so the matrix is treated as nn by nn.
            int nn = a.rows;
            // i_row[k] and i_column[k] hold where the pivot of step k was found, and the final
            // loop needs both to undo the swaps.
            int[] i_row = new int[nn];
            int[] i_column = new int[nn];
            double t = 0.0, d = 0.0;
            for (int k = 0; k < nn; k++)
            {
                // d is reset each step so the search finds the largest absolute value in the
                // submatrix from row k and column k onward. Because the comparison is strict, ties
                // keep the first such element in row-major order.
                d = 0.0;
                for (int i = k; i < nn; i++)
                {
                    for (int j = k; j < nn; j++)
                    {
                        if (Math.Abs(a[i, j]) > d)
                        {
                            d = Math.Abs(a[i, j]);
                            i_row[k] = i;
                            i_column[k] = j;
                        }
                    }
                }
                // A pivot counts as zero when adding it to 1.0 still gives 1.0, which holds for
                // magnitudes below about 1.1e-16.
                if ((d + 1.0) == 1.0)
                {
                    System.Windows.Forms.MessageBox.Show("正刚阵。");
                    // The caller gets null, as from the other inversions that fail.
                    return null;
                }
                // Swapping the pivot's row into row k and its column into column k puts the
                // largest remaining element on the diagonal for this step.
                for (int j = 0; j < nn; j++)
                {
                    t = a[k, j];
                    a[k, j] = a[i_row[k], j];
                    a[i_row[k], j] = t;
                }
                for (int i = 0; i < nn; i++)
                {
                    t = a[i, k];
                    a[i, k] = a[i, i_column[k]];
                    a[i, i_column[k]] = t;
                }
                // The inverse is built in place. The pivot is replaced by its reciprocal, and the
                // pivot row is scaled by it. All other rows are then reduced using the unscaled
                // a[i, k]. The pivot column is rewritten last. Rewriting it any earlier would
                // corrupt the reduction.
                a[k, k] = 1.0 / a[k, k];
                for (int j = 0; j < nn; j++)
                {
                    if (j != k)
                    {
                        a[k, j] = a[k, j] * a[k, k];
                    }
                }
                for (int i = 0; i < nn; i++)
                {
                    if (i != k)
                    {
                        for (int j = 0; j < nn; j++)
                        {
                            if (j != k)
                            {
                                a[i, j] = a[i, j] - a[i, k] * a[k, j];
                            }
                        }
                    }
                }
                for (int i = 0; i < nn; i++)
                {
                    if (i != k)
                    {
                        a[i, k] = -a[i, k] * a[k, k];
                    }
                }
            }
            // Swaps are undone from the last step back to the first. A row swap on the input
            // appears as a column swap on its inverse, and the reverse also holds, so rows are
            // exchanged using i_column and columns using i_row. Example: for [[2,0],[0,4]], step 0
            // picks 4 at (1,1) and swaps both rows and both columns. The steps then give
            // [[0.25,0],[0,0.5]], and undoing step 0 yields [[0.5,0],[0,0.25]].
            for (int l = nn - 1; l >= 0; l--)
            {
                for (int j = 0; j < nn; j++)
                {
                    t = a[l, j];
                    a[l, j] = a[i_column[l], j];
                    a[i_column[l], j] = t;
                }
                for (int i = 0; i < nn; i++)
                {
                    t = a[i, l];
                    a[i, l] = a[i, i_row[l]];
                    a[i, i_row[l]] = t;
                }
            }
            return a;
        }

        /// <summary>
        /// 约当法求逆（接近零的元素以精度值代替）
        /// </summary>
        //===========================================================
        public static Matrix 约当法求逆(Matrix aa)
        //===========================================================
        {
            // Follows the same steps as 约当法求逆0, and only the pivot search below differs.
            Matrix a = new Matrix(aa);
            int nn = a.rows;
            int[] i_row = new int[nn];
            int[] i_column = new int[nn];
            double t = (double)0, d = (double)0;
            for (int k = 0; k < nn; k++)
            {
                d = 0.0;
                for (int i = k; i < nn; i++)
                {
                    for (int j = k; j < nn; j++)
                    {
                        // Near-zero elements of the remaining submatrix are overwritten with
                        // precision before the pivot comparison, so they can be chosen as a
                        // pivot. Elements in rows or columns that are already eliminated are left
                        // as they are.
                        if ((Math.Abs(a[i, j]) + 1.0) == 1.0)
                        {
                            a[i, j] = precision;
                        }
                        // Since replaced elements now equal precision, d can be nonzero even when
                        // the remaining submatrix held only zeros. In that case the pivot found is
                        // precision itself, and its reciprocal enters the result.
                        if (Math.Abs(a[i, j]) > d)
                        {
                            d = Math.Abs(a[i, j]);
                            i_row[k] = i;
                            i_column[k] = j;
                        }
                    }
                }
                // This check can still fail if precision itself is below the 1.0 threshold.
                if ((d + 1.0) == 1.0)
                {
                    System.Windows.Forms.MessageBox.Show("正刚阵。");
                    return null;
                }
                for (int j = 0; j < nn; j++)
                {
                    t = a[k, j];
                    a[k, j] = a[i_row[k], j];
                    a[i_row[k], j] = t;
                }
                for (int i = 0; i < nn; i++)
                {
                    t = a[i, k];
                    a[i, k] = a[i, i_column[k]];
                    a[i, i_column[k]] = t;
                }
                // From here on, the elimination and its order match 约当法求逆0.
                a[k, k] = 1.0 / a[k, k];
                for (int j = 0; j < nn; j++)
                {
                    if (j != k)
                    {
                        a[k, j] = a[k, j] * a[k, k];
                    }
                }
                for (int i = 0; i < nn; i++)
                {
                    if (i != k)
                    {
                        for (int j = 0; j < nn; j++)
                        {
                            if (j != k)
                            {
                                a[i, j] = a[i, j] - a[i, k] * a[k, j];
                            }
                        }
                    }
                }
                for (int i = 0; i < nn; i++)
                {
                    if (i != k)
                    {
                        a[i, k] = -a[i, k] * a[k, k];
                    }
                }
            }
            // The swaps are undone exactly as in 约当法求逆0, rows with i_column and columns with
            // i_row, from the last step back.
            for (int l = nn - 1; l >= 0; l--)
            {
                for (int j = 0; j < nn; j++)
                {
                    t = a[l, j];
                    a[l, j] = a[i_column[l], j];
                    a[i_column[l], j] = t;
                }
                for (int i = 0; i < nn; i++)
                {
                    t = a[i, l];
                    a[i, l] = a[i, i_row[l]];
                    a[i, i_row[l]] = t;
                }
            }
            return a;
        }
        #endregion
    }
}
