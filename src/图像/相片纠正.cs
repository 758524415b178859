/*
 * Fits a second-order polynomial that maps one set of 2D control points onto another, then uses it
 * to resample a raster image. 取得参数计算结果 zeroes the twelve coefficients. 求解纠正参数 then refines them by
 * repeated least squares: A2m12 stacks the two rows per point built by A212, and XYZToxy evaluates
 * the polynomial for the residuals. Both image methods fit coefficients from 光栅p against 图上p. They
 * then walk every output pixel, treat its position as an 图上p coordinate, map it into the source
 * with XYZToxy and copy the source pixel that the truncated coordinates land on. The output has
 * the source's size and is saved as JPEG beside it, with 校正 prefixed to the name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using Torvaza.TorvazaSurveyingAndMaping;

using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace Torvaza.图像
{
    /// <summary>
    /// 像片纠正
    /// </summary>
    public class 相片纠正
    {
        /// <summary>
        /// Twelve coefficients: indices 0–5 give x and 6–11 give y, each weighting constant, X, Y,
        /// X², XY and Y² in that order. A2m12 copies 24 = 2 × 12 elements per point, which relies
        /// on this value.
        /// </summary>
        private int _参数个数 = 12;

        // 像片精度的数值
        private double	_dAccuracy = 1.111111111111111e-06;
        /// <summary>
        /// The counter in 求解纠正参数 starts at -1 and is raised before each pass, so up to 16 passes
        /// run (counter 0 to 15) before the loop ends without meeting _dAccuracy.
        /// </summary>
        private int		_nMaxIterator =	 15;	// 最大迭代次数

        #region 方向和畸变矩阵
        /// <summary>
        /// 地面坐标到像片坐标转换处理；内定向参数不参与计算
        /// </summary>
        /// <param name="XYZ"></param>
        /// <param name="ab"></param>
        /// <returns></returns>
        public Point3D XYZToxy(Point3D XYZ, double[,] ab)
        {
            // Uses only XYZ.X and XYZ.Y; Z is ignored and the result's Z is 0, and ab needs at
            // least 12 rows. Example: with ab[0]=10, ab[1]=1, ab[6]=-5, ab[8]=1 and the rest 0,
            // the point (100, 200) maps to (110, 195).
            double X = 0d, Y = 0d, x = 0d, y = 0d;
            X = XYZ.X;
            Y = XYZ.Y;
            x = ab[0, 0] + ab[1, 0] * X + ab[2, 0] * Y + ab[3, 0] * X * X + ab[4, 0] * X * Y + ab[5, 0] * Y * Y;
            y = ab[6, 0] + ab[7, 0] * X + ab[8, 0] * Y + ab[9, 0] * X * X + ab[10, 0] * X * Y + ab[11, 0] * Y * Y;
            return new Point3D(x, y, 0);
        }

        /// <summary>
        /// WSPA 6.1.1.4 式(6.4) 求误差方程的系数矩阵(改进)
        /// </summary>
        /// <param name="xy">	像坐标（参考点已知像坐标）</param>
        /// <param name="XYZ">	像片地面坐标（参考点已知地面坐标）</param>
        /// <param name="dLx"></param>
        /// <param name="dLy"></param>
        /// <param name="ab">	纠正参数</param>
        /// <returns></returns>
        public double[,] A212(Point3D xy, Point3D XYZ, ref double dLx, ref double dLy, double[,] ab)
        {
            // Each point gives two observation equations. Because the model is linear in ab, the
            // rows of A depend only on X and Y and never on ab, so only the residuals change
            // between passes.
            double[,] A = new double[2, _参数个数];
            double x = 0, y = 0;
            Point3D ptTemp;

            dLx = 0d;
            dLy = 0d;
            x = xy.X;
            y = xy.Y;

            // Row 0 holds the partial derivatives of x with respect to the first six parameters
            // and zeros for the y parameters; row 1 mirrors this for y. Like the model, the terms
            // are in the coordinates X, Y of XYZ.
            double X = XYZ.X, Y = XYZ.Y;
            A[0, 0] = 1d; A[0, 1] = X; A[0, 2] = Y;
            A[0, 3] = X * X; A[0, 4] = X * Y; A[0, 5] = Y * Y;
            A[0, 6] = 0d; A[0, 7] = 0d; A[0, 8] = 0d;
            A[0, 9] = 0d; A[0, 10] = 0d; A[0, 11] = 0d;

            A[1, 0] = 0d; A[1, 1] = 0d; A[1, 2] = 0d;
            A[1, 3] = 0d; A[1, 4] = 0d; A[1, 5] = 0d;
            A[1, 6] = 1d; A[1, 7] = X; A[1, 8] = Y;
            A[1, 9] = X * X; A[1, 10] = X * Y; A[1, 11] = Y * Y;

            // Residuals are observed minus predicted. With ab all zero on the first pass they
            // equal xy.X and xy.Y.
            ptTemp = XYZToxy(XYZ, ab);
            dLx = x - ptTemp.X;
            dLy = y - ptTemp.Y;
            return A;
        }

        /// <summary>
        /// 组成所有点的误差方程系数矩阵和常数项
        /// </summary>
        /// <param name="xy">	像点坐标</param>
        /// <param name="XYZ"> 物点坐标</param>
        /// <param name="dLxy"></param>
        /// <param name="ab">	纠正参数</param>
        /// <returns></returns>
        public double[,] A2m12(Point3D[] xy, Point3D[] XYZ, ref double[,] dLxy, double[,] ab)
        {
            // xy and XYZ are paired by index, so XYZ must be at least as long as xy. dLxy must
            // already have 2 × xy.Length rows, because it is filled in place rather than
            // reallocated.
            int nNum = xy.Length;
            double[,] _A1 = new double[2, _参数个数];
            double[,] A = new double[2 * nNum, _参数个数];

            double dLx = 0, dLy = 0;
            int i;

            for (i = 0; i < nNum; i++)
            {
                _A1 = A212(xy[i], XYZ[i], ref dLx, ref dLy, ab);
                // Array.Copy treats both rectangular arrays as flat row-major sequences, so the 24
                // elements of _A1 land in rows 2i and 2i+1 of A. For i = 3 the copy starts at
                // element 72, which is the start of row 6.
                Array.Copy(_A1, 0, A, 24 * i, 24);
                dLxy[2 * i, 0] = dLx;
                dLxy[2 * i + 1, 0] = dLy;
            }
            return A;
        }
        #endregion

        #region 求纠正参数
        /// <summary>
        /// 求解纠正参数
        /// </summary>
        /// <param name="纠正参数"></param>
        /// <param name="ptXY"></param>
        /// <param name="ptXYZ"></param>
        private void 求解纠正参数(double[,] 纠正参数, Point3D[] ptXY, Point3D[] ptXYZ)
        {
            int	nPointCount = ptXY.Length;				// 图像对加入的所有控制点的个数
            // Unequal counts show a message and end the whole process through Environment.Exit, so
            // nothing after this runs.
            if (ptXYZ.Length != nPointCount)
            {
                MessageBox.Show("有一个木有如正确匹配的点,木有参与校正文件生成!");
                Environment.Exit(0);
            }

            int i = -1;							// 迭代累加器
            double[,] A = new double[2 * nPointCount, _参数个数];	// 误差矩阵
            double[,] dLXY = new double[2 * nPointCount, 1];		// 误差常数
            double[,] 改正数 = new double[_参数个数, 1];				// 改正数
            double dErr = 0;						// 误差值
            // Identity weights, so every coordinate counts equally.
            Matrix P = Matrix.Eye(2 * nPointCount);

            // 解纠正系数
            while (i < _nMaxIterator)
            {
                i = i + 1;
                A = A2m12(ptXY, ptXYZ, ref dLXY, 纠正参数);
                // MN is 12 × 12 and ML is 12 × 1. Each coordinate block has six unknowns, so fewer
                // than six points, or points all on one line, leave MN singular before 实对称矩阵求逆 is
                // called.
                Matrix MN = Matrix.MatrixTurn(A) * P * A;
                Matrix ML = Matrix.MatrixTurn(A) * P * dLXY;
                Matrix MInv = Matrix.实对称矩阵求逆(MN);
                // 改正数 holds this pass's change to each coefficient.
                改正数 = MInv * ML;

                for (int p = 0; p < _参数个数; p++)
                {
                    // Corrections accumulate into 纠正参数, so the next pass's residuals use the updated
                    // parameters.
                    纠正参数[p, 0] = 纠正参数[p, 0] + 改正数[p, 0];
                }

                // Convergence is judged on the sum of absolute corrections. The model is linear,
                // so the first pass already reaches the least-squares solution from zero, and the
                // second pass's corrections are typically near zero, stopping with i = 1.
                dErr = 0;
                for (int r = 0; r < _参数个数; r++)
                {
                    dErr = dErr + System.Math.Abs(改正数[r, 0]);
                }

                if (dErr <= _dAccuracy)
                {
                    break;
                }
            }

            // Reports the final counter and dErr formatted with "#", which rounds dErr to a whole
            // number.
            MessageBox.Show("带参数多次迭代计算畸变:" + i.ToString() + "参数PIX2GRD=" + dErr.ToString("#"));
        }

        /// <summary>
        /// 求纠正参数
        /// </summary>
        /// <param name="ab">获得纠正参数</param>
        /// <param name="xy"></param>
        /// <param name="XYZ"></param>
        public void 取得参数计算结果(ref double[,] ab, Point3D[] xy, Point3D[] XYZ)
        {
            // Zeroes the first 12 rows so the solve starts from the zero polynomial. ab is then
            // updated in place by 求解纠正参数; the ref is never reassigned.
            int I = 0;
            while (I < _参数个数)
            {
                ab[I, 0] = 0d;
                I = I + 1;
            }
            求解纠正参数(ab, xy, XYZ);
        }
        #endregion

        #region 主要功能
        /// <summary>
        /// 像片纠正
        /// </summary>
        /// <param name="光栅图像文件路径"></param>
        /// <param name="光栅p"></param>
        /// <param name="图上p"></param>
        /// <returns></returns>
        public string 摄影测量像片纠正(string 光栅图像文件路径, List<Point3D> 光栅p, List<Point3D> 图上p)
        {
            FileInfo fileInfo = new FileInfo(光栅图像文件路径);
            // Replace swaps every occurrence of the file name in the path, e.g. d/a.jpg becomes
            // d/校正a.jpg.
            string 目标图像文件路径 = 光栅图像文件路径.Replace(fileInfo.Name, "校正" + fileInfo.Name);
            Bitmap 原图像文件 = new Bitmap(光栅图像文件路径);
            Rectangle lockRectOld = new Rectangle(0, 0, 原图像文件.Width, 原图像文件.Height);
            // Source pixels are read as 24-bit RGB from a copy in bufferOld; rows are stride bytes
            // apart, which can be more than width times 3.
            BitmapData bmData_old = 原图像文件.LockBits(lockRectOld, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            IntPtr scan0Old = bmData_old.Scan0;
            int strideOld = bmData_old.Stride;
            int lengthOld = strideOld * 原图像文件.Height;
            byte[] bufferOld = new byte[lengthOld];
            System.Runtime.InteropServices.Marshal.Copy(scan0Old, bufferOld, 0, lengthOld);

            int newW = 原图像文件.Width;
            int newH = 原图像文件.Height;
            // Output has the source's size, is 24-bit RGB, and is initially zero-filled, so
            // output pixels that map outside the source stay black.
            Bitmap 目标图像 = new Bitmap(newW, newH, PixelFormat.Format24bppRgb);
            //将Bitmap锁定到系统内存中,获得BitmapData
            BitmapData bmData = 目标图像.LockBits(lockRectOld, ImageLockMode.ReadWrite, 目标图像.PixelFormat);
            // lockRectOld fits the output lock too, because newW and newH equal the source size.
            IntPtr scan0 = bmData.Scan0;
            int stride = bmData.Stride;
            int length = stride * 目标图像.Height;
            byte[] buffer = new byte[length];
            //将位图数据拷贝到buffer
            System.Runtime.InteropServices.Marshal.Copy(scan0, buffer, 0, length);

            Point3D[] 光栅P = 光栅p.ToArray();
            Point3D[] 图上P = 图上p.ToArray();
            double[,] 方向和畸变解算参数 = new double[_参数个数, 1];
            // The first list (光栅p) becomes the observed xy and the second (图上p) the input XYZ. The
            // polynomial therefore maps 图上 coordinates into source pixel coordinates, the
            // direction the loop below needs.
            取得参数计算结果(ref 方向和畸变解算参数, 光栅P, 图上P);

            int X = 0, Y = 0;
            int pixel_old = 0;
            int pixel_new = 0;

            for (Y = 0; Y < newH; Y++)
            {
                for (X = 0; X < newW; X++)
                {
                    //求变换后的像点
                    Point3D xy = new Point3D(X, Y, 0);

                    Point3D xyPIX = XYZToxy(xy, 方向和畸变解算参数);
                    // Bounds are tested on the unrounded position. A mapped value in [0, Width)
                    // truncates to a column from 0 to Width-1; anything else is skipped and stays
                    // black.
                    if (xyPIX.X < 0 || xyPIX.Y < 0 || xyPIX.X >= 原图像文件.Width || xyPIX.Y >= 原图像文件.Height)
                    {
                        continue;
                    }
                    // 3 bytes per pixel; the cast truncates toward zero.
                    pixel_old = (int)xyPIX.Y * strideOld + (int)xyPIX.X * 3;
                    // Example: mapped (12.7, 3.2) with strideOld 3000 reads from byte 3·3000 +
                    // 12·3 = 9036. The three bytes are copied together, so their channel order is
                    // kept.
                    pixel_new = Y * stride + X * 3;
                    buffer[pixel_new] = bufferOld[pixel_old];
                    buffer[pixel_new + 1] = bufferOld[pixel_old + 1];
                    buffer[pixel_new + 2] = bufferOld[pixel_old + 2];
                }
            }

            // Writes the filled buffer back before UnlockBits; without this the saved output would
            // hold only the zero-filled data.
            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, scan0, length);

            原图像文件.UnlockBits(bmData_old);
            目标图像.UnlockBits(bmData);
            // Saved as JPEG whatever the source's extension.
            目标图像.Save(目标图像文件路径, ImageFormat.Jpeg);
            return 目标图像文件路径;
        }

        /// <summary>
        /// 缓慢，有缺陷
        /// </summary>
        /// <param name="光栅图像文件路径"></param>
        /// <param name="光栅p"></param>
        /// <param name="图上p"></param>
        /// <returns></returns>
        public string 摄影测量像片纠正1(string 光栅图像文件路径, List<Point3D> 光栅p, List<Point3D> 图上p)
        {
            // Pixels that map outside the source are logged in log.txt beside the raster image.
            string 日志文件路径 = Path.Combine(Path.GetDirectoryName(光栅图像文件路径), "log.txt");
            // File.Delete does nothing when the log is absent, so each run starts a fresh log. It
            // still throws if the directory does not exist.
            File.Delete(日志文件路径);
            Point3D[] 光栅P = 光栅p.ToArray();
            Point3D[] 图上P = 图上p.ToArray();
            double[,] 方向和畸变解算参数 = new double[_参数个数, 1];

            //得到纠正参数
            取得参数计算结果(ref 方向和畸变解算参数, 光栅P, 图上P);
            FileInfo fileInfo = new FileInfo(光栅图像文件路径);
            string 目标图像文件路径 = 光栅图像文件路径.Replace(fileInfo.Name, "校正" + fileInfo.Name);

            图像 图像类型转换 = new 图像();
            Color[,] colorclass_图像 = 图像类型转换.数字化像片(光栅图像文件路径);

            //动态创建一个位图
            Bitmap img = null;
            // The Color array is indexed [x, y], so dimension 0 is the width and dimension 1 the
            // height.
            int Newwidth = colorclass_图像.GetLength(0);
            int Newheight = colorclass_图像.GetLength(1);
            try
            {
                //创建一个指定宽高的位图
                img = new Bitmap(Newwidth, Newheight);
            }
            catch
            {
                //如果图像太大，无法重新绘制，放弃重绘，并退出，这样程序无法再继续执行
                MessageBox.Show("当前计算机无法拍摄此图片。", "无法拍摄图片");
                Environment.Exit(0);
            }
            //绘图操作类
            Graphics drawImg = Graphics.FromImage(img);
            // Unlike 摄影测量像片纠正, unmapped pixels stay white here.
            drawImg.Clear(Color.White);
            int x, Y = 0;
            // Walks column by column and paints each pixel with its own 1×1 FillRectangle and a
            // new brush, so there is one drawing call per pixel.
            for (x = 0; x < Newwidth; x++)
            {
                for (Y = 0; Y < Newheight; Y++)
                {
                    //求变换后的像点
                    Point3D xy = new Point3D(x, Y, 0);

                    Point3D xyPIX = XYZToxy(xy, 方向和畸变解算参数);
                    // Bounds use the output size, which equals the size of the source array.
                    if (xyPIX.X < 0 || xyPIX.Y < 0 || xyPIX.X >= Newwidth || xyPIX.Y >= Newheight)
                    {
                        // Each skipped pixel appends one line and reopens the file every time. "#"
                        // rounds to whole numbers, and a value that rounds to 0 prints as nothing.
                        File.AppendAllText(日志文件路径, xyPIX.X.ToString("#") + "," + xyPIX.Y.ToString("#") + Environment.NewLine);
                        continue;
                    }

                    Brush tarbrush = new SolidBrush(colorclass_图像[(int)xyPIX.X, (int)xyPIX.Y]);
                    drawImg.FillRectangle(tarbrush, x, Y, 1, 1);
                }
            }

            // Saved as JPEG at the same 校正-prefixed path that 摄影测量像片纠正 uses.
            img.Save(目标图像文件路径, ImageFormat.Jpeg);
            return 目标图像文件路径;
        }

        /// <summary>
        /// 测试
        /// </summary>
        public void 光栅纠正测试()
        {
            string mapFileName = "";
            List<Point3D> 光栅p = new List<Point3D>();
            List<Point3D> pList = new List<Point3D>();
            List<Point3D> 图上p = new List<Point3D>();
            List<Point3D> pList1 = new List<Point3D>();

            // Each point of both lists is shifted by (X0, Y0), scaled by q and has its Y negated,
            // giving ((X - X0)·q, -(Y - Y0)·q). Example: the first 图上p point (-0.3353, 2.3191)
            // becomes about (85.360, 1843.062).
            double X0 = -86.0368;
            double Y0 = 1852.7665;
            double q = 0.996009;

            图上p.Add(new Point3D(-0.3353, 2.3191, 0));
            图上p.Add(new Point3D(2655.3919, -7.2277, 0));
            图上p.Add(new Point3D(2598.074, 1548.9133, 0));
            图上p.Add(new Point3D(34.6921, 1552.0956, 0));
            图上p.Add(new Point3D(1324.3439, 1568.007, 0));
            图上p.Add(new Point3D(1324.3439, 517.8505, 0));
            图上p.Add(new Point3D(786.1929, 514.6682, 0));

            光栅p.Add(new Point3D(-0.3353, -7.2277, 0));
            光栅p.Add(new Point3D(2649.0232, 2.3191, 0));
            光栅p.Add(new Point3D(2649.0232, 1590.2831, 0));
            光栅p.Add(new Point3D(-0.3353, 1590.2831, 0));
            光栅p.Add(new Point3D(1324.3439, 1590.2831, 0));
            光栅p.Add(new Point3D(1324.3439, 530.5796, 0));
            光栅p.Add(new Point3D(795.7459, 530.5797, 0));

            for (int i = 0; i < 光栅p.Count; i++)
            {
                pList.Add(new Point3D((光栅p[i].X - X0) * q, -(光栅p[i].Y - Y0) * q, 0));
                pList1.Add(new Point3D((图上p[i].X - X0) * q, -(图上p[i].Y - Y0) * q, 0));
            }
            mapFileName = "TEST_IMAGE_PATH";
            // pList1, built from 图上p, is passed in the 光栅p position, and pList, built from 光栅p, in
            // the 图上p position.
            摄影测量像片纠正(mapFileName, pList1, pList);
            MessageBox.Show("<纠正完成提示>");
        }
        #endregion

        #region 图像类型转换
        /// <summary>
        /// 指定文件夹下，源文件类型转换称目标文件类型
        /// </summary>
        /// <param name="原图像所在目录">文件夹路径</param>
        /// <param name="原图像文件类型">源文件类型</param>
        /// <param name="目标图像文件类型">目标文件类型</param>
        public static void 图像类型转换(string 原图像所在目录, string 原图像文件类型, string 目标图像文件类型)
        {
            // Directory.GetFiles lists only the top level of the folder, not subfolders.
            string[] files = Directory.GetFiles(原图像所在目录);
            foreach (String file in files)
            {
                //检索文件
                FileInfo fileInfo = new FileInfo(file);
                // 是否目标文件类型
                bool 是目标类型 = fileInfo.Extension == 目标图像文件类型;
                //是否源文件类型
                bool 是源类型 = false;
                // Extension includes the leading dot and == is case-sensitive, so the type
                // arguments must match exactly, e.g. ".bmp" rather than "BMP".
                if (!是目标类型)
                {
                    是源类型 = fileInfo.Extension == 原图像文件类型;
                }
                if (是源类型)
                {
                    //建立一个Bitmap类
                    Bitmap bitmap = new Bitmap(file);
                    // Conversion happens only when the target type equals this exact string, and
                    // the file is always written as GIF. Replace changes every occurrence of the
                    // source type in the full path.
                    if (目标图像文件类型 == "TARGET_EXTENSION")
                    {
                        bitmap.Save(file.Replace(原图像文件类型, 目标图像文件类型), ImageFormat.Gif);
                    }
                }
            }
        }
        #endregion
    }
}
