/*
 * Computes the least-squares cofactor matrix of residuals, Qvv = P⁻¹ − A·N⁻¹·Aᵀ, where the normal
 * matrix is N = Aᵀ·P·A. Qvv takes P as a full weight matrix. Qvv1 and QvvA take P as a 1×n row of
 * diagonal weights and build N by column scaling in 矩阵向量乘. Qvv1 returns the full n×n result, while
 * QvvA returns only its diagonal as a 1×n row. When N cannot be inverted, each one shows a message
 * box and returns null.
 */
using System;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    public partial class Matrix
    {
        /// <summary>
        /// Runs once before the first use of Matrix and sets the shared tolerances.
        /// </summary>
        static Matrix()
        {
            precision = 1e-08;
            offDiagonalPrecision = 1e-10;
            singularTolerance = 1e-08;
        }

        public bool IsIdentity()
        {
            if (rows != cols)
            {
                return false;
            }
            bool flag = true;
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < cols; j++)
                {
                    // Uses exact comparison with no tolerance, so 1 must sit exactly on the
                    // diagonal and 0 exactly off it; a diagonal entry of 0.99999999 fails.
                    if ((this[i, j] == 1) != (i == j) || (this[i, j] == 0) != (i != j))
                    {
                        flag = false;
                        break;
                    }
                }
                if (!flag)
                {
                    break;
                }
            }
            return flag;
        }

        public static double[,] Qvv(double[,] A, double[,] P)//P是权阵，A是矩阵double[,]参数
        {
            double[,] B = null;
            double[,] B_ = null;
            try
            {
                B = 法方程系数阵(A, P);
                double[,] N_ = 任意矩阵求逆(B);
                if (N_ == null)
                {
                    MessageBox.Show("法方程系数阵不可逆");
                    return B_;
                }
                else
                {
                    // Both inverses come from 任意矩阵求逆, so P itself must be invertible here.
                    Matrix W = 任意矩阵求逆(P) - (Matrix)A * N_ * MatrixTurn(A);
                    B_ = W;
                }
                return B_;
            }
            catch
            {
                throw;
            }
        }

        #region 法方程系数阵
        public static double[,] 法方程系数阵(double[,] A, double[,] P)
        {
            return MatrixTurn(A) * P * A;
        }
        #endregion

        public static double[,] Qvv1(double[,] A, double[,] P) //P是权阵，A是矩阵double[,]参数
        {
            double[,] B = null;
            double[,] B_ = null;
            try
            {
                B = 法方程系数阵1(A, P);
                double[,] N_ = 任意矩阵求逆(B);
                if (N_ == null)
                {
                    MessageBox.Show("法方程系数阵不可逆");
                    return B_;
                }
                else
                {
                    int N = ((Matrix)A).Row;
                    Matrix LQ = Eye(N);
                    for (var i = 0; i < N; i++)
                    {
                        // Each diagonal weight p becomes the cofactor 1/p, and a zero weight
                        // yields infinity.
                        LQ[i, i] = 1.0f / P[0, i];
                    }
                    Matrix W = LQ - (Matrix)A * N_ * MatrixTurn(A);
                    B_ = W;
                }
                return B_;
            }
            catch
            {
                throw;
            }
        }

        public static double[,] QvvA(double[,] A, double[,] P) //P是权阵，A是矩阵double[,]参数
        {
            double[,] B = null;
            double[,] B_ = null;
            try
            {
                int M1 = ((Matrix)A).Row;
                int M2 = ((Matrix)A).Col;
                var N = new double[1, M1];
                var M_ = new double[1, M1];
                var M = 法方程系数阵1(A, P);
                B_ = 任意矩阵求逆(M);

                if (B_ == null)
                {
                    MessageBox.Show("法方程系数阵不可逆");
                    return null;
                }

                else
                {
                    Matrix K1 = B_ * MatrixTurn(A);

                    // Only the diagonal of A·N⁻¹·Aᵀ is needed, so row i of A is dotted with column
                    // i of K1 instead of forming the full n×n product. For example, A = [[1],[1]]
                    // with weights [1,1] gives N = 2 and N⁻¹ = 0.5, so each diagonal entry is 0.5
                    // and the result is [0.5, 0.5].
                    for (var i = 0; i < M1; i++)
                    {
                        N[0, i] = 0;
                        for (var j = 0; j < M2; j++)
                        {
                            N[0, i] += A[i, j] * K1[j, i];
                        }
                    }
                    for (var j = 0; j < M1; j++)
                        M_[0, j] = 1.0f / P[0, j] - N[0, j];

                    B = M_;
                }
                return B;
            }
            catch
            {
                throw;
            }
        }

        public static double[,] 法方程系数阵1(double[,] A, double[,] P)
        {
            // Computes Aᵀ·diag(P)·A without building the diagonal matrix.
            return 矩阵向量乘(MatrixTurn(A), P) * A;
        }


        #region 矩阵相乘
        /// <summary>
        /// Returns A·diag(B), where column j of A is multiplied by B[0,j]. If the column counts
        /// differ, the whole process ends.
        /// </summary>
        public static Matrix 矩阵向量乘(Matrix A, Matrix B)
        {
            if (A.cols != B.cols)
            {
                MessageBox.Show("矩阵列数不一致");
                Environment.Exit(0);
            }
            Matrix C = new Matrix(A.rows, A.cols);
            for (var i = 0; i < A.rows; i++)
            {
                for (var j = 0; j < A.cols; j++)
                {
                    C[i, j] = B[0, j] * A[i, j];

                }
            }
            return C;
        }
        #endregion
    }


}
