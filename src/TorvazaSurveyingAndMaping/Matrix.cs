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
        private static double QXkTcJSjqC;
        private static double QVsT452Je0;
        double[,] jj2TGoAwDD;
        /// <summary>
        /// 矩阵的行数
        /// </summary>
        int pLvTKFhRj6;
        /// <summary>
        /// 矩阵的列数
        /// </summary>
        int FsJTxC8eZj;
        private static double EVrTo3hiBZ;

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
            this.pLvTKFhRj6 = m;
            this.FsJTxC8eZj = n;
            jj2TGoAwDD = new double[this.pLvTKFhRj6, this.FsJTxC8eZj];
        }

        /// <summary>
        /// 构造函数.构造n×n的方阵。
        /// </summary>
        /// <param name="n"></param>
        public Matrix(int n)
        {
            this.pLvTKFhRj6 = n;
            this.FsJTxC8eZj = n;
            jj2TGoAwDD = new double[this.pLvTKFhRj6, this.FsJTxC8eZj];
        }

        /// <summary>
        /// 由二维数组创建矩阵。
        /// </summary>
        /// <param name="a">二维数组a是按最后一个下标循环最快的方式组织数据的。</param>
        public Matrix(double[,] a)
        {
            // Sizes come from the array bounds, so a 3×2 array gives m = 3 and n = 2.
            this.pLvTKFhRj6 = a.GetUpperBound(0) + 1;
            this.FsJTxC8eZj = a.GetUpperBound(1) + 1;
            jj2TGoAwDD = new double[pLvTKFhRj6, FsJTxC8eZj];
            // The array passed in is kept, not copied, so later writes through either the matrix
            // or the caller's array show in both; the array allocated just above is discarded.
            jj2TGoAwDD = a;
        }

        /// <summary>
        /// 由一维数据创建1×n矩阵。
        /// </summary>
        /// <param name="a"></param>
        public Matrix(double[] a)
        {
            //由一维数据创建一个矩阵
            this.pLvTKFhRj6 = 1;
            this.FsJTxC8eZj = a.GetUpperBound(0) + 1;
            this.jj2TGoAwDD = new double[pLvTKFhRj6, FsJTxC8eZj];
            for (int i = 0; i < FsJTxC8eZj; i++)
                jj2TGoAwDD[0, i] = a[i];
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
                return a.jj2TGoAwDD;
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
            double[] aa = new double[a.FsJTxC8eZj];
            for (int i = 0; i < a.FsJTxC8eZj; i++)
                aa[i] = a.jj2TGoAwDD[0, i];
            return aa;
        }

        /// <summary>
        /// 取得或判读矩阵x行y列的元素的值
        /// </summary>
        public double this[int x, int y]
        {
            get
            {
                return jj2TGoAwDD[x, y];
            }
            set
            {
                jj2TGoAwDD[x, y] = value;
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
            this.pLvTKFhRj6 = A.pLvTKFhRj6;
            this.FsJTxC8eZj = A.FsJTxC8eZj;
            this.jj2TGoAwDD = new double[pLvTKFhRj6, FsJTxC8eZj];
            for (i = 0; i < pLvTKFhRj6; i++)
                for (j = 0; j < FsJTxC8eZj; j++)
                    jj2TGoAwDD[i, j] = A.jj2TGoAwDD[i, j];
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
            if (A.pLvTKFhRj6 != B.pLvTKFhRj6 || A.FsJTxC8eZj != B.FsJTxC8eZj)
            {
                MessageBox.Show("Matrix dimensions do not match (addition).");
                Environment.Exit(0);
            }
            C = new Matrix(A.pLvTKFhRj6, A.FsJTxC8eZj);

            for (i = 0; i < A.pLvTKFhRj6; i++)
                for (j = 0; j < A.FsJTxC8eZj; j++)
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
            if (A.pLvTKFhRj6 != B.pLvTKFhRj6 || A.FsJTxC8eZj != B.FsJTxC8eZj)
            {
                MessageBox.Show("Matrix dimensions do not match (subtraction).");
                Environment.Exit(0);
            }
            C = new Matrix(A.pLvTKFhRj6, A.FsJTxC8eZj);

            for (i = 0; i < A.pLvTKFhRj6; i++)
                for (j = 0; j < A.FsJTxC8eZj; j++)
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
            Matrix C = new Matrix(A.pLvTKFhRj6, B.FsJTxC8eZj);
            int i, j, k;
            // The product needs A's column count to equal B's row count; otherwise a message is
            // shown and the whole process exits, so this never returns to the caller.
            if (A.FsJTxC8eZj != B.pLvTKFhRj6)
            {
                MessageBox.Show("Matrix dimensions do not match (multiplication).");
                Environment.Exit(0);
            }
            for (i = 0; i < A.pLvTKFhRj6; i++)
                for (j = 0; j < B.FsJTxC8eZj; j++)
                {
                    C[i, j] = 0.0;
                    for (k = 0; k < A.FsJTxC8eZj; k++)
                        C[i, j] = C[i, j] + A[i, k] * B[k, j];
                }
            return C;
        }

        //矩阵-数乘法
        public static Matrix operator *(Matrix A, double k)
        {
            Matrix C = new Matrix(A.pLvTKFhRj6, A.FsJTxC8eZj);
            int i, j;
            for (i = 0; i < A.pLvTKFhRj6; i++)
                for (j = 0; j < A.FsJTxC8eZj; j++)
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
