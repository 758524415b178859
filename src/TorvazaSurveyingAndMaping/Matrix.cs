using System;
using System.Windows.Forms;

namespace Torvaza.TorvazaSurveyingAndMaping
{
    /// <summary>
    /// 矩阵类。
    /// 各元素的下标都是从0开始的。
    /// </summary>
    public partial class Matrix
    {
        private static double staticValue1;
        private static double staticValue2;
        double[,] dt;
        /// <summary>
        /// 矩阵的行数
        /// </summary>
        int m;
        /// <summary>
        /// 矩阵的列数
        /// </summary>
        int n;
        private static double staticValue3;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Matrix()
        {
        }

        /// <summary>
        /// 构造函数.构造矩阵。
        /// </summary>
        public Matrix(int m, int n)
        {
            this.m = m;
            this.n = n;
            dt = new double[this.m, this.n];
        }

        /// <summary>
        /// 构造函数.构造n×n的方阵。
        /// </summary>
        /// <param name="n"></param>
        public Matrix(int n)
        {
            this.m = n;
            this.n = n;
            dt = new double[this.m, this.n];
        }

        /// <summary>
        /// 由二维数组创建矩阵。
        /// </summary>
        /// <param name="a">二维数组a是按最后一个下标循环最快的方式组织数据的。</param>
        public Matrix(double[,] a)
        {
            // Sizes come from the array bounds, so a 3×2 array gives m = 3 and n = 2.
            this.m = a.GetUpperBound(0) + 1;
            this.n = a.GetUpperBound(1) + 1;
            dt = new double[m, n];
            // The array passed in is kept, not copied, so later writes through either the matrix
            // or the caller's array show in both; the array allocated just above is discarded.
            dt = a;
        }

        /// <summary>
        /// 由一维数据创建1×n矩阵。
        /// </summary>
        /// <param name="a"></param>
        public Matrix(double[] a)
        {
            //由一维数据创建一个矩阵
            this.m = 1;
            this.n = a.GetUpperBound(0) + 1;
            this.dt = new double[m, n];
            for (int i = 0; i < n; i++)
                dt[0, i] = a[i];
        }

        /// <summary>
        /// 从二维数组隐式到矩阵的转换。
        /// </summary>
        public static implicit operator Matrix(double[,] a)
        {
            //从二维数组隐式到矩阵的转换
            Matrix r = new Matrix(a);
            return r;
        }

        /// <summary>
        /// 从一维数组隐式到矩阵的转换。
        /// </summary>
        public static implicit operator Matrix(double[] a)
        {
            Matrix r = new Matrix(a);
            return r;
        }

        /// <summary>
        /// 由矩阵隐式到二维数组的转换。
        /// </summary>
        public static implicit operator double[,](Matrix a)
        {
            // A null matrix converts to a null array instead of throwing; the returned array is
            // the matrix's own storage, not a copy.
            if (!ReferenceEquals(a, null))
                return a.dt;
            else
                return null;
        }

        /// <summary>
        /// 由矩阵隐式到一维数组的转换。
        /// </summary>
        public static implicit operator double[](Matrix a)
        {
            // Only row 0 is read, so for a 2×3 matrix the result holds the 3 elements of the first
            // row and the other rows are dropped.
            double[] aa = new double[a.n];
            for (int i = 0; i < a.n; i++)
                aa[i] = a.dt[0, i];
            return aa;
        }

        /// <summary>
        /// 取得或判读矩阵x行y列的元素的值
        /// </summary>
        public double this[int x, int y]
        {
            get
            {
                return dt[x, y];
            }
            set
            {
                dt[x, y] = value;
            }
        }

        /// <summary>
        /// 从一个矩阵复制出一个矩阵。
        /// 这是一个私有构造函数，只供成员函数调用。
        /// </summary>
        private Matrix(Matrix A)
        {
            // This makes an element-by-element deep copy, so the new matrix does not share storage
            // with A.
            int i, j;
            this.m = A.m;
            this.n = A.n;
            this.dt = new double[m, n];
            for (i = 0; i < m; i++)
                for (j = 0; j < n; j++)
                    dt[i, j] = A.dt[i, j];
        }

        /// <summary>
        /// 矩阵加法。
        /// </summary>
        public static Matrix operator +(Matrix A, Matrix B)
        {
            Matrix C;
            int i, j;
            // Both matrices must have the same number of rows and columns; a mismatch shows a
            // message and ends the program instead of throwing.
            if (A.m != B.m || A.n != B.n)
            {
                MessageBox.Show("Matrix dimensions do not match (addition).");
                Environment.Exit(0);
            }
            C = new Matrix(A.m, A.n);

            for (i = 0; i < A.m; i++)
                for (j = 0; j < A.n; j++)
                    C[i, j] = A[i, j] + B[i, j];
            return C;
        }

        /// <summary>
        /// 重载减法。
        /// </summary>
        public static Matrix operator -(Matrix A, Matrix B)
        {
            Matrix C;
            int i, j;
            if (A.m != B.m || A.n != B.n)
            {
                MessageBox.Show("Matrix dimensions do not match (subtraction).");
                Environment.Exit(0);
            }
            C = new Matrix(A.m, A.n);

            for (i = 0; i < A.m; i++)
                for (j = 0; j < A.n; j++)
                    C[i, j] = A[i, j] - B[i, j];
            return C;
        }

        /// <summary>
        /// 矩阵-矩阵求负。
        /// </summary>
        public static Matrix operator -(Matrix A)
        {
            // Negation is scalar multiplication by -1, so it always builds a new matrix and leaves
            // A unchanged.
            return -1.0d * A;
        }

        //矩阵乘法
        public static Matrix operator *(Matrix A, Matrix B)
        {
            // The result is sized before the dimension check, from A's rows and B's columns.
            Matrix C = new Matrix(A.m, B.n);
            int i, j, k;
            // The product needs A's column count to equal B's row count; otherwise a message is
            // shown and the whole process exits, so this never returns to the caller.
            if (A.n != B.m)
            {
                MessageBox.Show("Matrix dimensions do not match (multiplication).");
                Environment.Exit(0);
            }
            for (i = 0; i < A.m; i++)
                for (j = 0; j < B.n; j++)
                {
                    C[i, j] = 0.0;
                    for (k = 0; k < A.n; k++)
                        C[i, j] = C[i, j] + A[i, k] * B[k, j];
                }
            return C;
        }

        //矩阵-数乘法
        public static Matrix operator *(Matrix A, double k)
        {
            Matrix C = new Matrix(A.m, A.n);
            int i, j;
            for (i = 0; i < A.m; i++)
                for (j = 0; j < A.n; j++)
                    C[i, j] = k * A[i, j];
            return C;
        }

        //数-矩阵乘法
        public static Matrix operator *(double k, Matrix A)
        {
            // Scalar products commute here, so 2 * A and A * 2 give the same new matrix.
            return A * k;
        }

        /// <summary>
        /// The ! operator returns Inverse of the operand rather than a logical result.
        /// </summary>
        public static Matrix operator !(Matrix dMatrix)
        {
            return Inverse(dMatrix);
        }
    }

}
