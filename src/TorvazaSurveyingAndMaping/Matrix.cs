/*
 * Represents a dense real matrix as a rectangular double array plus its row and column counts. It
 * offers constructors, implicit conversions to and from one- and two-dimensional arrays, and an
 * indexer for zero-based element access. Addition, subtraction and matrix multiplication each
 * build a new result matrix and leave their operands unchanged. On mismatched sizes they show a
 * message box and end the whole process with exit code 0 instead of throwing. Negation and scalar
 * multiplication in either order route through the matrix-times-scalar operator, and the !
 * operator delegates to Inverse.
 */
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
        /// <summary>
        /// Static, so this value is shared by every Matrix instance rather than held per matrix.
        /// </summary>
        private static double precision;
        private static double offDiagonalPrecision;
        double[,] elements;
        /// <summary>
        /// 矩阵的行数
        /// </summary>
        int rows;
        /// <summary>
        /// 矩阵的列数
        /// </summary>
        int cols;
        private static double singularTolerance;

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
            this.rows = m;
            this.cols = n;
            elements = new double[this.rows, this.cols];
        }

        /// <summary>
        /// 构造函数.构造n×n的方阵。
        /// </summary>
        /// <param name="n"></param>
        public Matrix(int n)
        {
            this.rows = n;
            this.cols = n;
            elements = new double[this.rows, this.cols];
        }

        /// <summary>
        /// 由二维数组创建矩阵。
        /// </summary>
        /// <param name="a">二维数组a是按最后一个下标循环最快的方式组织数据的。</param>
        public Matrix(double[,] a)
        {
            // GetUpperBound(n)+1 is the length of dimension n, so a double[3,4] gives 3 rows and 4
            // columns.
            this.rows = a.GetUpperBound(0) + 1;
            this.cols = a.GetUpperBound(1) + 1;
            elements = new double[rows, cols];
            // The matrix keeps the caller's array itself, so later writes through the indexer show
            // up in that array and vice versa.
            elements = a;
        }

        /// <summary>
        /// 由一维数据创建1×n矩阵。
        /// </summary>
        /// <param name="a"></param>
        public Matrix(double[] a)
        {
            //由一维数据创建一个矩阵
            this.rows = 1;
            // A length-5 array becomes a 1×5 row matrix whose elements are copied one by one, so
            // the source array is not shared.
            this.cols = a.GetUpperBound(0) + 1;
            this.elements = new double[rows, cols];
            for (int i = 0; i < cols; i++)
                elements[0, i] = a[i];
        }

        /// <summary>
        /// 从二维数组隐式到矩阵的转换。
        /// </summary>
        public static implicit operator Matrix(double[,] a)
        {
            //从二维数组隐式到矩阵的转换
            return new Matrix(a);
        }

        /// <summary>
        /// 从一维数组隐式到矩阵的转换。
        /// </summary>
        public static implicit operator Matrix(double[] a)
        {
            return new Matrix(a);
        }

        /// <summary>
        /// 由矩阵隐式到二维数组的转换。
        /// </summary>
        public static implicit operator double[,](Matrix a)
        {
            // Returns the internal array by reference, so changing the result changes the matrix;
            // a null matrix converts to null.
            if (!ReferenceEquals(a, null))
                return a.elements;
            else
                return null;
        }

        /// <summary>
        /// 由矩阵隐式到一维数组的转换。
        /// </summary>
        public static implicit operator double[](Matrix a)
        {
            // Only row 0 is read, so for a matrix with several rows the other rows are dropped.
            double[] aa = new double[a.cols];
            for (int i = 0; i < a.cols; i++)
                aa[i] = a.elements[0, i];
            return aa;
        }

        /// <summary>
        /// 取得或判读矩阵x行y列的元素的值
        /// </summary>
        public double this[int x, int y]
        {
            get
            {
                // There are no extra checks, so an out-of-range x or y throws the array's
                // IndexOutOfRangeException.
                return elements[x, y];
            }
            set
            {
                elements[x, y] = value;
            }
        }

        /// <summary>
        /// 从一个矩阵复制出一个矩阵。
        /// 这是一个私有构造函数，只供成员函数调用。
        /// </summary>
        private Matrix(Matrix A)
        {
            int i, j;
            this.rows = A.rows;
            this.cols = A.cols;
            // Unlike the double[,] constructor, this allocates a fresh array and copies each
            // element, so the copy is independent of A.
            this.elements = new double[rows, cols];
            for (i = 0; i < rows; i++)
                for (j = 0; j < cols; j++)
                    elements[i, j] = A.elements[i, j];
        }

        /// <summary>
        /// 矩阵加法。
        /// </summary>
        public static Matrix operator +(Matrix A, Matrix B)
        {
            Matrix C;
            int i, j;
            if (A.rows != B.rows || A.cols != B.cols)
            {
                // Processing stops here because Environment.Exit ends the application after the
                // dialog, so callers never receive a mismatched result.
                MessageBox.Show("Matrix dimensions do not match (addition).");
                Environment.Exit(0);
            }
            C = new Matrix(A.rows, A.cols);

            for (i = 0; i < A.rows; i++)
                for (j = 0; j < A.cols; j++)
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
            if (A.rows != B.rows || A.cols != B.cols)
            {
                MessageBox.Show("Matrix dimensions do not match (subtraction).");
                Environment.Exit(0);
            }
            C = new Matrix(A.rows, A.cols);

            for (i = 0; i < A.rows; i++)
                for (j = 0; j < A.cols; j++)
                    C[i, j] = A[i, j] - B[i, j];
            return C;
        }

        /// <summary>
        /// 矩阵-矩阵求负。
        /// </summary>
        public static Matrix operator -(Matrix A)
        {
            // Negation is scalar multiplication by -1, which produces a new matrix.
            return -1.0d * A;
        }

        //矩阵乘法
        public static Matrix operator *(Matrix A, Matrix B)
        {
            // The result is sized from A's rows and B's columns before the dimension check, so a
            // 2×3 times a 3×4 gives a 2×4.
            Matrix C = new Matrix(A.rows, B.cols);
            int i, j, k;
            if (A.cols != B.rows)
            {
                MessageBox.Show("Matrix dimensions do not match (multiplication).");
                Environment.Exit(0);
            }
            for (i = 0; i < A.rows; i++)
                for (j = 0; j < B.cols; j++)
                {
                    // Each entry is reset to zero and then accumulates the dot product of row i of
                    // A with column j of B over k.
                    C[i, j] = 0.0;
                    for (k = 0; k < A.cols; k++)
                        C[i, j] = C[i, j] + A[i, k] * B[k, j];
                }
            return C;
        }

        //矩阵-数乘法
        public static Matrix operator *(Matrix A, double k)
        {
            Matrix C = new Matrix(A.rows, A.cols);
            int i, j;
            for (i = 0; i < A.rows; i++)
                for (j = 0; j < A.cols; j++)
                    C[i, j] = k * A[i, j];
            return C;
        }

        //数-矩阵乘法
        public static Matrix operator *(double k, Matrix A)
        {
            // Scalar multiplication commutes, so this reuses the matrix-times-scalar operator.
            return A * k;
        }

        public static Matrix operator !(Matrix dMatrix)
        {
            // ! serves as shorthand for the inverse, so !A equals Inverse(A).
            return Inverse(dMatrix);
        }
    }

}
