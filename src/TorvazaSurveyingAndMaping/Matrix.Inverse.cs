/*
 * Inverts a square matrix on a copy by in-place Gauss-Jordan elimination with full pivoting,
 * recording each pivot's row and column so the swaps can be undone afterwards.
 */
namespace Torvaza {
	namespace TorvazaSurveyingAndMaping {

		/// <summary>
		/// 矩阵类
		/// </summary>
		public partial class Matrix {

			public static Matrix Inverse(Matrix A) {
				int n;
				double max;
				double pivot;
				double temp;
				int[] pivotRows;
				int[] pivotCols;
				int i, j, k;
				int c;
				Matrix InvA;

				n = A.Row;
				// Working on a cloned element array keeps the caller's matrix unchanged.
				InvA = new Matrix((double[,])A.elements.Clone());
				pivotRows = new int[n];
				pivotCols = new int[n];

				// Each step picks the largest absolute entry in the remaining lower-right block as
				// pivot, which limits rounding error.
				for (k = 0; k < n; k++) {
					max = 0;
					for (i = k; i < n; i++) {
						for (j = k; j < n; j++) {
							temp = System.Math.Abs(InvA[i, j]);
							if (temp > max) {
								max = temp;
								pivotRows[k] = i;
								// 主行
								pivotCols[k] = j;
								// 主列
							}
						}
					}

					// If even the largest remaining entry is below the tolerance, the matrix
					// counts as singular and an empty matrix is returned; A itself is left as it was.
					if (max < singularTolerance) {
						return new Matrix();
					}

					c = pivotRows[k];
					if (c != k) {
						for (j = 0; j < n; j++) {
							temp = InvA[k, j];
							InvA[k, j] = InvA[c, j];
							InvA[c, j] = temp;
						}
					}

					c = pivotCols[k];
					if (c != k) {
						for (i = 0; i < n; i++) {
							temp = InvA[i, k];
							InvA[i, k] = InvA[i, c];
							InvA[i, c] = temp;
						}
					}

					// The pivot slot takes its own reciprocal; a 1x1 matrix [4] becomes [0.25]
					// here.
					pivot = 1d / InvA[k, k];
					InvA[k, k] = pivot;

					for (j = 0; j < n; j++) {
						if (j != k) {
							InvA[k, j] = InvA[k, j] * pivot;
						}
					}

					for (i = 0; i < n; i++) {
						if (i != k) {
							for (j = 0; j < n; j++) {
								if (j != k) {
									// This uses the already scaled row k, so row k must be scaled
									// first and column k negated only afterwards.
									InvA[i, j] = InvA[i, j] - InvA[i, k] * InvA[k, j];
								}
							}
						}
					}

					for (i = 0; i < n; i++) {
						if (i != k) {
							InvA[i, k] = InvA[i, k] * -pivot;
						}
					}
				}

				// Swaps are undone in reverse order, with each row swap of the input becoming a
				// column swap of the inverse and vice versa.
				for (k = n - 1; k >= 0; k--) {
					c = pivotCols[k];
					if (c != k) {
						for (j = 0; j < n; j++) {
							temp = InvA[k, j];
							InvA[k, j] = InvA[c, j];
							InvA[c, j] = temp;
						}
					}

					c = pivotRows[k];
					if (c != k) {
						for (i = 0; i < n; i++) {
							temp = InvA[i, k];
							InvA[i, k] = InvA[i, c];
							InvA[i, c] = temp;
						}
					}
				}

				return InvA;
			}

		}


	}
}
