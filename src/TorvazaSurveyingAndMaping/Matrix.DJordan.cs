/*
 * Solves A·X = B for every column of B by Gauss-Jordan elimination with full pivoting, writing
 * into A and B as it goes. Each step picks the largest remaining coefficient and moves it onto the
 * diagonal. The column swap is recorded in iColIndex, and the row swap is applied to both
 * matrices. The step then clears that column from every other row. The step count h at which no
 * pivot reaches precision is taken as the rank. Each B column then yields a general-solution
 * matrix, or an empty matrix when it is inconsistent, and the recorded column swaps are undone in
 * reverse to restore the order of the unknowns.
 */
using System;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class Matrix
    {
        /// <summary>
        /// 全选主元高斯-约当消元求解线性方程组 A·X = B（求解过程中 A、B 被改写）
        /// </summary>
        /// <param name="A">系数矩阵</param>
        /// <param name="B">常数项矩阵，每列对应一组方程</param>
        /// <returns>每列常数项对应的解矩阵：前若干列为通解的基，最后一列为特解；方程无解时为空矩阵</returns>
        public static Matrix[] DJordan(Matrix A, Matrix B)
        {
            Matrix[] mResult;
            Matrix mA = A;
            Matrix mB = B;
            double dValue;
            double dMax = 0.0;
            int iRows = mA.Row;
            // iColIndex[h] holds the column swapped into column h at step h; the final loop reads
            // it for every step below the rank to undo the swaps.
            var iColIndex = new int[iRows];
            // h is declared outside the loop because afterwards it holds the rank: the step where
            // no pivot reached precision, or iRows if every step found one.
            int h;

            for (h = 0; h < iRows; h++)
            {
                //在剩余子矩阵中选绝对值最大的主元
                int iPivotRow = h;
                dMax = 0.0;
                for (int k = h; k < mA.Row; k++)
                {
                    for (int l = h; l < mA.Col; l++)
                    {
                        dValue = Math.Abs(mA[k, l]);
                        if (dValue > dMax)
                        {
                            dMax = dValue;
                            iPivotRow = k;
                            iColIndex[h] = l;
                        }
                    }
                }

                //主元小于精度，系数矩阵秩为h
                if (dMax < precision)
                {
                    // After this break, the rows from h down hold only near-zero coefficients,
                    // which the consistency test on B below relies on.
                    break;
                }

                //列交换
                if (iColIndex[h] != h)
                {
                    // Swapping columns of A reorders the unknowns, not the equations, so B is left
                    // untouched here.
                    for (int r = 0; r < mA.Row; r++)
                    {
                        dValue = mA[r, h];
                        mA[r, h] = mA[r, iColIndex[h]];
                        mA[r, iColIndex[h]] = dValue;
                    }
                }

                //行交换
                if (iPivotRow != h)
                {
                    for (int c = 0; c < mA.Col; c++)
                    {
                        dValue = mA[h, c];
                        mA[h, c] = mA[iPivotRow, c];
                        mA[iPivotRow, c] = dValue;
                    }
                    for (int c = 0; c < mB.Col; c++)
                    {
                        dValue = mB[h, c];
                        mB[h, c] = mB[iPivotRow, c];
                        mB[iPivotRow, c] = dValue;
                    }
                }

                //主元行归一化
                for (int c = h + 1; c < mA.Col; c++)
                {
                    // Starting at h+1 keeps the pivot in mA[h, h] for the B division that follows;
                    // the diagonal is never set to 1 and is not read again.
                    mA[h, c] = mA[h, c] / mA[h, h];
                }
                for (int c = 0; c < mB.Col; c++)
                {
                    mB[h, c] = mB[h, c] / mA[h, h];
                }

                //消去其余各行
                for (int r = 0; r < mA.Row; r++)
                {
                    if (r == h)
                    {
                        continue;
                    }
                    for (int c = h + 1; c < mA.Col; c++)
                    {
                        // mA[r, h] is deliberately not cleared, so the same multiplier is still
                        // there for the B row below. Stale entries left in columns before the rank
                        // are never read afterwards.
                        mA[r, c] = mA[r, c] - mA[r, h] * mA[h, c];
                    }
                    for (int c = 0; c < mB.Col; c++)
                    {
                        mB[r, c] = mB[r, c] - mA[r, h] * mB[h, c];
                    }
                }
            }

            //按常数项各列组成解
            int iCols = mA.Col;
            // There is one result per column of B, so a single elimination serves all right-hand
            // sides.
            mResult = new Matrix[mB.Col];
            for (int q = 0; q < mB.Col; q++)
            {
                //秩以下的常数项不全为零时方程无解
                dMax = 0.0;
                for (int r = h; r < mB.Row; r++)
                {
                    dValue = Math.Abs(mB[r, q]);
                    if (dValue > dMax)
                    {
                        dMax = dValue;
                    }
                }

                // Residues below the rank are tested with the same precision as the pivots, so
                // rounding leftovers do not make a consistent column count as unsolvable.
                if (dMax < precision)
                {
                    // The result has one column per free unknown, plus a last column for the
                    // particular solution. For example, three unknowns with rank 2 give a 3×2
                    // result: (−a02, −a12, 1) spans the null space and (b0, b1, 0) is the
                    // particular solution.
                    Matrix mSolution = Zeros(iCols, iCols - h + 1);
                    for (int c = h; c < iCols; c++)
                    {
                        for (int r = 0; r < h; r++)
                        {
                            mSolution[r, c - h] = -mA[r, c];
                        }
                    }
                    for (int r = 0; r < h; r++)
                    {
                        mSolution[r, iCols - h] = mB[r, q];
                    }
                    for (int c = 0; c < iCols - h; c++)
                    {
                        // Each free unknown gets 1 in its own basis column; free unknowns stay 0
                        // in the particular column.
                        mSolution[c + h, c] = 1.0;
                    }
                    mResult[q] = mSolution;
                }
                else
                {
                    mResult[q] = new Matrix(0);
                }
            }

            //按列交换记录恢复未知数顺序
            for (int r = h - 1; r >= 0; r--)
            {
                // Swaps are undone from the last step back to the first, since a later swap may
                // move an unknown an earlier swap already moved; result rows are swapped because
                // each row is one unknown.
                if (iColIndex[r] == r)
                {
                    continue;
                }
                for (int n = 0; n < mResult.Length; n++)
                {
                    for (int c = 0; c < mResult[n].Col; c++)
                    {
                        dValue = mResult[n][r, c];
                        mResult[n][r, c] = mResult[n][iColIndex[r], c];
                        mResult[n][iColIndex[r], c] = dValue;
                    }
                }
            }

            return mResult;
        }

        /// <summary>
        /// 生成零矩阵
        /// </summary>
        /// <param name="row">矩阵行数</param>
        /// <param name="col">矩阵列数</param>
        /// <returns></returns>
        public static Matrix Zeros(int row, int col)//赋值零矩阵
        {
            return new Matrix(row, col);
        }
    }
}
