/*
 * Two static routines invert a Matrix and return a new one, or null when a pivot is zero. The
 * general routine adjusts near-zero entries, appends an identity block, eliminates with column
 * pivoting, then reads the inverse from the right half. The symmetric routine keeps its pivot at
 * the top-left corner, builds only the lower triangle and mirrors it at the end. Both end the
 * process on shapes they reject.
 */
using System;
using Microsoft.VisualBasic;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// 矩阵包括矩阵求逆及其它相关矩阵运算
    public partial class Matrix
    {
        /// 矩阵求其逆矩阵
        /// <param name="AA">待求逆的矩阵,未经扩充</param>
        /// <returns>返回逆矩阵</returns>
        static public Matrix 任意矩阵求逆(Matrix AA)
        {
            Matrix copy = new Matrix(AA);
            int size = copy.rows;

            for (int row = 0; row < size; row++)
            {
                // A double adds nothing to 1.0 when its magnitude is below about 1.1e-16, so zero
                // or such tiny diagonal entries become precision before elimination.
                if (Math.Abs(copy[row, row]) + 1d == 1d)
                    copy[row, row] = precision;
            }

            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    // Off-diagonal entries of that kind become offDiagonalPrecision. The row count
                    // bounds both loops, so the input is read as square.
                    if (Math.Abs(copy[row, col]) + 1d == 1d && row != col)
                        copy[row, col] = offDiagonalPrecision;
                }
            }

            // An empty matrix shows an empty message box and ends the process instead of
            // returning.
            if (size == 0)
            {
                Interaction.MsgBox("");
                Environment.Exit(0);
            }

            // Row operations turn the left half into the identity, which leaves the inverse in the
            // right half.
            double[,] augmented = new double[size, 2 * size];
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < 2 * size; col++)
                {
                    if (col < size)
                        augmented[row, col] = copy[row, col];
                    else if (col - size == row)
                        augmented[row, col] = 1d;
                    else
                        augmented[row, col] = 0d;
                }
            }

            for (int pivot = 0; pivot < size; pivot++)
            {
                // Column pivoting: the row with the largest entry in this column is swapped up;
                // a column with no nonzero entry left means the matrix has no inverse.
                int best = pivot;
                for (int row = pivot + 1; row < size; row++)
                {
                    if (Math.Abs(augmented[row, pivot]) > Math.Abs(augmented[best, pivot]))
                        best = row;
                }
                // best holds the largest magnitude, so zero there means every entry from the pivot
                // row down in this column is zero.
                if (augmented[best, pivot] == 0d)
                    return null;
                for (int col = pivot; col < 2 * size; col++)
                {
                    double swap = augmented[pivot, col];
                    augmented[pivot, col] = augmented[best, col];
                    augmented[best, col] = swap;
                }

                double factor = augmented[pivot, pivot];
                if (factor != 1d)
                {
                    for (int col = pivot; col < 2 * size; col++)
                    {
                        if (augmented[pivot, col] != 0d)
                            augmented[pivot, col] = augmented[pivot, col] / factor;
                    }
                }

                // Only rows below the pivot are cleared here; the rows above are cleared by the
                // back substitution.
                for (int row = size - 1; row > pivot; row--)
                {
                    factor = augmented[row, pivot];
                    for (int col = pivot; col < 2 * size; col++)
                        augmented[row, col] = augmented[row, col] - augmented[pivot, col] * factor;
                }
            }

            // The left half is now upper triangular with a unit diagonal. Working upward, each
            // entry right of the diagonal is cancelled with the finished row below it, and the
            // same operation is applied to the right half.
            for (int row = size - 2; row >= 0; row--)
            {
                for (int col = row + 1; col < size; col++)
                {
                    double value = augmented[row, col];
                    if (value != 0d)
                    {
                        for (int k = col; k < 2 * size; k++)
                            augmented[row, k] = augmented[row, k] - value * augmented[col, k];
                    }
                }
            }

            double[,] inverse = new double[size, size];
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                    inverse[row, col] = augmented[row, col + size];
            }

            return new Matrix(inverse);
        }

        /// 实对称矩阵求逆算法
        /// <param name="C">待求逆的矩阵,未经扩充</param>
        /// <returns>返回逆矩阵</returns>
        /// <remarks>
        /// 出现零主元则求逆失败返回空
        /// </remarks>
        static public Matrix 实对称矩阵求逆(Matrix C)
        {
            if (C.rows != C.cols)
            {
                Interaction.MsgBox(C.rows.ToString() + "" + C.cols.ToString() + "");
                Environment.Exit(0);
            }

            Matrix work = new Matrix(C);
            double[] factors = new double[C.rows];
            int size = C.rows;

            for (int step = 0; step < size; step++)
            {
                int limit = size - step - 1;
                // Each step shifts the rest of the matrix one row and one column up-left and
                // writes a new last row, so every row cycles through the top once.
                double pivot = work[0, 0];
                if (pivot + 1d == 1d)
                {
                    Interaction.MsgBox("");
                    return null;
                }

                for (int row = 1; row < size; row++)
                {
                    double first = work[row, 0];
                    factors[row] = first / pivot;
                    // Only rows up to limit = size-step-1 get the negated ratio. For size 3, rows
                    // 1 and 2 are negated at step 0 and none at step 2.
                    if (row <= limit)
                        factors[row] = -factors[row];
                    // Only col ≤ row is read or written, so just the lower triangle of C is used.
                    // factors[col] for these columns has already been set in this step.
                    for (int col = 1; col <= row; col++)
                        work[row - 1, col - 1] = work[row, col] + first * factors[col];
                }

                // For a 1×1 matrix holding 2, the single step writes 0.5 here.
                work[size - 1, size - 1] = 1d / pivot;
                for (int col = 1; col < size; col++)
                    work[size - 1, col - 1] = factors[col];
            }

            // The upper triangle is copied from the lower one, which makes the result symmetric.
            for (int row = 0; row < size - 1; row++)
            {
                for (int col = row + 1; col < size; col++)
                    work[row, col] = work[col, row];
            }

            return work;
        }
    }
}
