using System;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>S1 matrix algebra and S2 least-squares helpers.</summary>
    public class SurveyMatrixTests
    {
        // det = 2(-12) - 1(8) + 1(16) = -16; needs row exchanges ([0,0] is not the largest).
        static double[,] M() { return new double[,] { { 2, 1, 1 }, { 4, -6, 0 }, { -2, 7, 2 } }; }

        static void AssertIdentity(Matrix a, Matrix inverse)
        {
            Matrix product = a * inverse;
            for (int i = 0; i < a.Row; i++)
                for (int j = 0; j < a.Col; j++)
                    Assert.Equal(i == j ? 1.0 : 0.0, product[i, j], 7);
        }

        [Fact]
        public void MatrixOperatorsAndDeterminants()
        {
            Matrix a = new double[,] { { 1, 2 }, { 3, 4 } };
            Matrix b = new double[,] { { 5, 6 }, { 7, 8 } };
            Matrix product = a * b;
            Assert.Equal(new double[,] { { 19, 22 }, { 43, 50 } }, (double[,])product);
            Assert.Equal(new double[,] { { 6, 8 }, { 10, 12 } }, (double[,])(a + b));
            Assert.Equal(new double[,] { { -4, -4 }, { -4, -4 } }, (double[,])(a - b));
            Assert.Equal(new double[,] { { 1, 3 }, { 2, 4 } }, (double[,])~a);
            Assert.Equal(new double[,] { { 1, 3 }, { 2, 4 } }, (double[,])Matrix.MatrixTurn(a));
            Assert.Equal(new double[,] { { 7, 10 }, { 15, 22 } }, (double[,])(a ^ 2));
            Assert.Equal(-16, Matrix.MatrixDetValue(M()), 9);
            Assert.Equal(-16, Matrix.Det(M()), 9);
            // Slip: Det eliminated in the caller's matrix.
            Matrix d = M();
            Matrix.Det(d);
            Assert.Equal(M(), (double[,])d);
            // a zero pivot is swapped with a lower row: [[0,2],[3,4]] = -6
            Assert.Equal(-6, Matrix.MatrixDetValue(new double[,] { { 0, 2 }, { 3, 4 } }), 9);
            Assert.Equal(0, Matrix.MatrixDetValue(new double[,] { { 1, 2 }, { 2, 4 } }), 9);
            Assert.Equal(new[,] { { "1.5", "-2" } }, Matrix.到String矩阵(new double[,] { { 1.5, -2 } }));
            Assert.Equal("1 2.5 \r\n\r\n", Matrix.输出矩阵(new double[,] { { 1.04, 2.46 } }, 1));
        }

        [Fact]
        public void EveryInverseTimesTheMatrixIsTheIdentity()
        {
            AssertIdentity(M(), Matrix.Inverse(M()));
            AssertIdentity(M(), !(Matrix)M());
            // Slip: Inverse worked on its operand, so after !n the caller's n held the inverse.
            Matrix operand = M();
            AssertIdentity(operand, !operand);
            Assert.Equal(M(), (double[,])operand);
            AssertIdentity(M(), Matrix.约当法求逆0(M()));
            AssertIdentity(M(), Matrix.约当法求逆(M()));
            AssertIdentity(M(), Matrix.invertMatrix(M()));
            // 实对称矩阵求逆 is for symmetric matrices
            double[,] n = { { 4, 1, 2 }, { 1, 3, 0.5 }, { 2, 0.5, 5 } };
            AssertIdentity(n, Matrix.任意矩阵求逆(n));
            AssertIdentity(n, Matrix.实对称矩阵求逆(n));
            // Slips in 任意矩阵求逆: a negative diagonal entry was made positive, and a pivot that
            // reached zero (here the second, 4 - 2·2) was divided by.
            double[,] g = { { -2, 1 }, { 1, 3 } }, z = { { 1, 2, 3 }, { 2, 4, 5 }, { 3, 5, 6 } };
            AssertIdentity(g, Matrix.任意矩阵求逆(g));
            AssertIdentity(z, Matrix.任意矩阵求逆(z));
        }

        [Fact]
        public void GaussEliminationPivotsOnMagnitude()
        {
            // The pivot of column 0 is -2 (largest magnitude): no division by the zero on the diagonal.
            Matrix u = Matrix.高斯列主元消去法求逆(new double[,] { { 0, 1 }, { -2, 3 } });
            Assert.Equal(new double[,] { { -2, 3 }, { 0, 1 } }, (double[,])u);
            Matrix u1 = Matrix.高斯列主元消去法求逆1(new double[,] { { 2, 1 }, { 4, 5 } });
            Assert.Equal(new double[,] { { 2, 1 }, { 0, 3 } }, (double[,])u1);
        }

        [Fact]
        public void DJordanSolvesAndReportsBasisOrNoSolution()
        {
            // x = (1, -2, 3): A x = b
            Matrix a = M();
            Matrix b = new double[,] { { 3 }, { 16 }, { -10 } };
            Matrix[] x = Matrix.DJordan(a, b);
            Assert.Equal(new[] { 1.0, -2.0, 3.0 }, new[] { x[0][0, 0], x[0][1, 0], x[0][2, 0] }, new Tol(1e-9));

            // rank 1 of 2 unknowns: x + 2y = 3 (twice). Columns: one basis vector, then a particular solution.
            Matrix s = Matrix.DJordan(new double[,] { { 1, 2 }, { 2, 4 } }, new double[,] { { 3 }, { 6 } })[0];
            Assert.Equal(2, s.Col);
            Assert.Equal(0, s[0, 0] + 2 * s[1, 0], 9);
            Assert.Equal(3, s[0, 1] + 2 * s[1, 1], 9);
            // inconsistent: x + 2y = 3 and 2x + 4y = 7
            Matrix none = Matrix.DJordan(new double[,] { { 1, 2 }, { 2, 4 } }, new double[,] { { 3 }, { 7 } })[0];
            Assert.Equal(0, none.Row);
            // Slip: the rounding residue of x + 2y = 0.1, 3x + 6y = 0.3 made it unsolvable.
            Matrix r = Matrix.DJordan(new double[,] { { 1, 2 }, { 3, 6 } }, new double[,] { { 0.1 }, { 0.3 } })[0];
            Assert.Equal(0.1, r[0, 1] + 2 * r[1, 1], 9);
        }

        [Fact]
        public void FailuresComeBackToTheCaller()
        {
            // Slips: a singular matrix to 约当法求逆0, or a non-square one to ^, ended the process
            // (exit code 0); invertMatrix returned a half-reduced matrix as the inverse.
            double[,] s = { { 1, 2 }, { 2, 4 } };
            Matrix j = M(), p = M();
            Assert.Single(SqlStandIn.Dialogs(() => j = Matrix.约当法求逆0(s)));
            Assert.Single(SqlStandIn.Dialogs(() => p = (Matrix)new double[,] { { 1, 2 } } ^ 2));
            Assert.Null(j);
            Assert.Null(p);
            Assert.Null(Matrix.任意矩阵求逆(s));
            Assert.Null(Matrix.invertMatrix(s));
        }

        [Fact]
        public void MatrixElemRoundRoundsTheGivenMatrix()
        {
            Matrix a = new double[,] { { 1.26, -2.34 } };
            Matrix r = new Matrix(1, 2).MatrixElemRound(a, 1);
            Assert.Equal(new double[,] { { 1.3, -2.3 } }, (double[,])r);
        }

        [Fact]
        public void MulScalesColumnsByTheOneRowOfB()
        {
            // Same rule as 矩阵向量乘: column j times B[0, j]. Slip: A's row count stood for its
            // column count, so a 2×3 A printed "error!" and ended the process.
            Matrix k = Matrix.MUL(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, new double[,] { { 10, 100, 1000 } });
            Assert.Equal(new double[,] { { 10, 200, 3000 }, { 40, 500, 6000 } }, (double[,])k);
            Assert.Equal((double[,])k, (double[,])Matrix.矩阵向量乘(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, new double[,] { { 10, 100, 1000 } }));
        }

        [Fact]
        public void ResidualCofactorsOfAStraightLineFit()
        {
            // Line y = a + b t through t = 0, 1, 2 with unit weights: Qvv = I - A (AᵀA)⁻¹ Aᵀ
            // worked by hand: (1/6) [[1,-2,1],[-2,4,-2],[1,-2,1]].
            double[,] a = { { 1, 0 }, { 1, 1 }, { 1, 2 } };
            double[,] expected = { { 1 / 6.0, -1 / 3.0, 1 / 6.0 }, { -1 / 3.0, 2 / 3.0, -1 / 3.0 }, { 1 / 6.0, -1 / 3.0, 1 / 6.0 } };
            Assert.Equal(new double[,] { { 3, 3 }, { 3, 5 } }, Matrix.法方程系数阵(a, new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }));
            double[,] q = Matrix.Qvv(a, new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } });
            double[,] q1 = Matrix.Qvv1(a, new double[,] { { 1, 1, 1 } });
            double[,] qa = Matrix.QvvA(a, new double[,] { { 1, 1, 1 } });
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Assert.Equal(expected[i, j], q[i, j], 6);
                    Assert.Equal(expected[i, j], q1[i, j], 6);
                }
                Assert.Equal(expected[i, i], qa[0, i], 6);
            }
            // Unequal weights: the redundancy numbers qvv_ii * p_i add up to n - t = 1.
            double[,] w = Matrix.QvvA(a, new double[,] { { 1, 2, 4 } });
            Assert.Equal(1, w[0, 0] * 1 + w[0, 1] * 2 + w[0, 2] * 4, 6);
        }
    }

    /// <summary>Compares doubles within a tolerance.</summary>
    internal class Tol : System.Collections.Generic.IEqualityComparer<double>
    {
        readonly double t;
        public Tol(double t) { this.t = t; }
        public bool Equals(double x, double y) { return Math.Abs(x - y) <= t; }
        public int GetHashCode(double x) { return 0; }
    }
}
