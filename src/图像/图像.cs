/*
 * Loads image files with System.Drawing and writes cropped, tiled, rotated, scaled or thumbnail
 * copies back to disk. Many public methods open the source path, build a new bitmap, save it
 * beside the source under the file name prefixed with "000剪裁", "000旋转", "000缩放" or "000", and
 * return that path. The double-valued 剪裁 overloads turn fractions or proportional values into
 * pixel margins and pass them to the int overload. 数字化像片 reads pixels into a Color[x, y] grid that
 * 剪裁图像0 and 剪裁图像1 repaint, while the private 图像合并 repaints such a grid for each tile of the
 * four-argument 图像分割. The class has no fields, so calls share no state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;

namespace Torvaza.图像 {
    /// <summary>
    /// 概述：图像处理函数库。
    /// </summary>
	public class 图像
	{
        #region "剪裁图像"
        /// <summary>
		/// 剪裁图象时边界保留不变。
		/// </summary>
		/// <param name="jpg像片文件名">像片的路径和文件名</param>
		/// <param name="左边裁剪">去掉图像的左侧多少</param>
        /// <param name="右边裁剪">去掉图像的右侧多少</param>
        /// <param name="上边裁剪">去掉图像的上侧多少</param>
        /// <param name="下边裁剪">去掉图像的下侧多少</param>
		/// <param name="剪裁后的新图像">剪裁后的新图像存储变量</param>
		/// <returns>剪裁后的新图像路径</returns>
		public string 剪裁图像(string jpg像片文件名,double 左边裁剪,double 右边裁剪,double 上边裁剪,double 下边裁剪,ref System.Drawing.Bitmap 剪裁后的新图像)
		{
			// The result path comes from String.Replace, which swaps every occurrence of the file
			// name in the full path, so "D:\img\a.jpg" gives "D:\img\000剪裁a.jpg".
			FileInfo fh=new FileInfo(jpg像片文件名);
            string 剪裁后的文件 = jpg像片文件名.Replace(fh.Name, "000剪裁" + fh.Name);

			Bitmap bmPhoto=new System.Drawing.Bitmap(jpg像片文件名);
			Rectangle rectPhoto=new Rectangle(0,0,bmPhoto.Width,bmPhoto.Height);
			// Both images are read and written as 24-bit rows that are Stride bytes apart.
			System.Drawing.Imaging.BitmapData bmpDataPhoto=bmPhoto.LockBits(rectPhoto,System.Drawing.Imaging.ImageLockMode.ReadWrite,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			IntPtr ptrPhoto=bmpDataPhoto.Scan0;
			// The managed buffer holds the whole locked source, Stride bytes per row times Height
			// rows, so row padding is copied along with the pixels.
			int bytePhoto=bmpDataPhoto.Stride*bmPhoto.Height;
			byte[] bPhotoRGB=new byte[bytePhoto];
			
            int left, right, up, down;
            //左边裁剪=left/4
            //左边裁剪*4=left
            int multiple = 4;
            // Left and right margins snap to a multiple of 4 using Math.Round's default
            // round-half-to-even: 10 gives 2.5 → 2 → 8, 14 gives 3.5 → 4 → 16, and 9 gives 2.25 →
            // 2 → 8, while top and bottom are only rounded to whole pixels.
            left = (int)(Math.Round(左边裁剪 / multiple) * multiple);
            right = (int)(Math.Round(右边裁剪 / multiple) * multiple);
			up=(int)Math.Round(上边裁剪);
			down=(int)Math.Round(下边裁剪);

            // Both sizes must stay above zero, or the Bitmap constructor for the new image throws.
            int newWidth = bmPhoto.Width - left - right;
			int newHeight=bmPhoto.Height-up-down;

            // Pixels are copied out of the locked memory once, so the loop below can index a plain
            // array.
            System.Runtime.InteropServices.Marshal.Copy(ptrPhoto, bPhotoRGB, 0, bytePhoto);

			Bitmap newPho=new System.Drawing.Bitmap(newWidth,newHeight,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Rectangle rectNew=new Rectangle(0,0,newPho.Width,newPho.Height);
			System.Drawing.Imaging.BitmapData bmpDataNew=newPho.LockBits(rectNew,System.Drawing.Imaging.ImageLockMode.ReadWrite,newPho.PixelFormat);
			IntPtr ptrNew=bmpDataNew.Scan0;
			// GDI+ computes this stride for the new width, so it usually differs from the source
			// stride and each buffer is indexed with its own.
			int byteNew=bmpDataNew.Stride*newPho.Height;//3bytes是24色

			byte[] bNewRGB=new byte[byteNew];

			int x,y;
			// Only rows up to Height-down-1 and columns from left to Width-right-1 are read, three
			// bytes per pixel; source pixel (x, y) lands at (x-left, y-up), so with left 8 and up
			// 3 the source offset 3*Stride+24 maps to offset 0 of the new buffer.
			for(y=up;y<bmPhoto.Height-down;y++)
			{
				for(x=left;x<bmPhoto.Width-right;x++)
				{
					bNewRGB[(y-up)*bmpDataNew.Stride+(x-left)*3]=bPhotoRGB[y*bmpDataPhoto.Stride+x*3];
					bNewRGB[(y-up)*bmpDataNew.Stride+(x-left)*3+1]=bPhotoRGB[y*bmpDataPhoto.Stride+x*3+1];
					bNewRGB[(y-up)*bmpDataNew.Stride+(x-left)*3+2]=bPhotoRGB[y*bmpDataPhoto.Stride+x*3+2];
				}
			}
			// The whole new buffer goes back, including the padding bytes at each row end, which
			// the loop leaves at zero.
			System.Runtime.InteropServices.Marshal.Copy(bNewRGB,0,ptrNew,byteNew);
			// Both bitmaps are unlocked before the result is handed out and saved, so the copied
			// bytes are in the bitmap when it is written.
			bmPhoto.UnlockBits(bmpDataPhoto);
			newPho.UnlockBits(bmpDataNew);

            剪裁后的新图像 = newPho;
            // The file is written as JPEG whatever extension the source name has, and the caller's
            // ref parameter holds this same Bitmap object.
            newPho.Save(剪裁后的文件, System.Drawing.Imaging.ImageFormat.Jpeg);
            return 剪裁后的文件;
		}// end 剪裁图像

        //数字化图像
        public System.Drawing.Color[,] 数字化像片(string jpg像片文件名)
        {
            // The grid is indexed [x, y], width first, and filled with one GetPixel call per
            // pixel, so the time grows with width × height.
            Bitmap bmPhoto = new System.Drawing.Bitmap(jpg像片文件名);
            System.Drawing.Color[,] 数字像片 = null;
            数字像片=new Color[bmPhoto.Width, bmPhoto.Height];
            for (int x = 0; x < bmPhoto.Width; x++)
            {
                for (int y = 0; y < bmPhoto.Height; y++)
                {
                    数字像片[x, y] = bmPhoto.GetPixel(x, y);
                }
            }
            return 数字像片;
        }

        //按比例剪裁像片
        public string 剪裁图像0(string jpg像片文件名, double 左边裁剪比例, double 右边裁剪比例, double 上边裁剪比例, double 下边裁剪比例, ref System.Drawing.Bitmap 剪裁后的新图像)
        {
            FileInfo fh = new FileInfo(jpg像片文件名);
            string 剪裁后的文件 = jpg像片文件名.Replace(fh.Name, "000剪裁" + fh.Name);
            System.Drawing.Bitmap bmNew = null;
            // The source is decoded through 数字化像片, so the kept pixels come from its Color grid
            // rather than from a locked bitmap.
            System.Drawing.Color[,] 数字像片 = 数字化像片(jpg像片文件名);
            int width = 数字像片.GetLength(0);
            int height = 数字像片.GetLength(1);
            int left, right, up, down;
            // Each margin is a fraction of the matching side, truncated toward zero: width 1000
            // with 左边裁剪比例 0.125 gives 125, and 0.1234 gives 123.
            left = (int)(width * 左边裁剪比例);
            right = (int)(width * 右边裁剪比例);
            up = (int)(height * 上边裁剪比例);
            down = (int)(height * 下边裁剪比例);
            int newWidth = width - left - right;
            int newHeight = height - up - down;
            // When the Bitmap constructor throws, for example for a zero or negative size, a
            // message box is shown and Environment.Exit(0) ends the process, so the method does
            // not return in that case.
            try
            {
                bmNew = new Bitmap(newWidth, newHeight);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("指定的宽度：" + newWidth+"   高度："+newHeight + "，不合理，无法建立Bitmap", "错误！");
                System.Environment.Exit(0);
            }
            Graphics g = Graphics.FromImage(bmNew);
            // The canvas starts white; pixels with zero alpha paint nothing over it and stay
            // white.
            g.Clear(Color.White);
            SolidBrush sbr;
            int x, y;
            x = left;
            // Each kept pixel is drawn as a 1×1 filled rectangle moved left by left and up by up,
            // so source column left becomes column 0.
            while (x < 数字像片.GetLength(0) - right)
            {
                y = up;
                while (y < 数字像片.GetLength(1) - down)
                {
                    sbr = new SolidBrush(数字像片[x, y]);
                    g.FillRectangle(sbr, x - left, y - up, 1, 1);
                    y += 1;
                }
                x = x + 1;
            }
            剪裁后的新图像 = bmNew;
            // The cropped bitmap is both handed back through the ref parameter and saved as JPEG.
            bmNew.Save(剪裁后的文件, System.Drawing.Imaging.ImageFormat.Jpeg);
            return 剪裁后的文件;
        }//end 剪裁图像0

        /// <summary>
        /// Repaints the whole image with no margins through the same Color grid and saves it as
        /// JPEG under the "000剪裁" name, without handing back the Bitmap.
        /// </summary>
        public string 剪裁图像1(string jpg像片文件名)
        {
            FileInfo fh = new FileInfo(jpg像片文件名);
            string 剪裁后的文件 = jpg像片文件名.Replace(fh.Name, "000剪裁" + fh.Name);
            System.Drawing.Bitmap bmNew = null;
            System.Drawing.Color[,] 数字像片 = 数字化像片(jpg像片文件名);
            int width = 数字像片.GetLength(0);
            int height = 数字像片.GetLength(1);
            try
            {
                bmNew = new Bitmap(width, height);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("指定的宽度：" + width + "   高度：" + height + "，不合理，无法建立Bitmap", "错误！");
                System.Environment.Exit(0);
            }
            Graphics g = Graphics.FromImage(bmNew);
            g.Clear(Color.White);
            SolidBrush sbr;
            int x, y;
            x = 0;
            while (x < 数字像片.GetLength(0))
            {
                y = 0;
                while (y < 数字像片.GetLength(1))
                {
                    sbr = new SolidBrush(数字像片[x, y]);
                    g.FillRectangle(sbr, x , y , 1, 1);
                    y += 1;
                }
                x = x + 1;
            }
            bmNew.Save(剪裁后的文件, System.Drawing.Imaging.ImageFormat.Jpeg);
            return 剪裁后的文件;
        }//end 剪裁图像1

        #endregion "剪裁图像"

        #region "图像分割"

        /// <summary>
        /// 对图像文件以分割成指定行、列的文件。
        /// 分割后的文件名按目标图像文件加数字后缀，如：0-0.jpg，0-1.jpg，1-0.jpg
        /// </summary>
        /// <param name="原图像文件">待分割的图像文件。分割后图像文件名以行号和列号命名。</param>
        /// <param name="目标图像文件">图像等分后的文件名。</param>
        /// <param name="分割图像宽">分割图像宽</param>
        /// <param name="分割图像高">分割图像高</param>
        public void 图像分割(string 原图像文件, string 目标图像文件, int 分割图像宽, int 分割图像高)
        {
            string 图像文件名;
            int 行数, 列数, row, col, x, y;
            System.Drawing.Bitmap bmMain = new System.Drawing.Bitmap(原图像文件);
            // Tile counts round up so partial tiles at the right and bottom still get a file: 1000
            // wide with tiles of 300 gives 3.33 → 4 columns.
            列数 = (int)Math.Ceiling(bmMain.Width / (double)分割图像宽);
            行数 = (int)Math.Ceiling(bmMain.Height / (double)分割图像高);
            for (row = 0; row < 行数; row++)
            {
                for (col = 0; col < 列数; col++)
                {
                    // Each tile array has the full tile size even at the edges; cells past the
                    // image keep default(Color), whose alpha is zero, so those areas come out
                    // white in the saved file.
                    System.Drawing.Color[,] 部分图像 = new Color[分割图像宽, 分割图像高];
                    // Coordinates cover the tile's rectangle in the source, col*宽 to (col+1)*宽-1
                    // and row*高 to (row+1)*高-1, and are shifted back to the tile's own origin when
                    // stored.
                    for (x = col * 分割图像宽; x < (col + 1) * 分割图像宽; x++)
                    {
                        for (y = row * 分割图像高; y < (row + 1) * 分割图像高; y++)
                        {
                            if ((x < bmMain.Width) && (y < bmMain.Height))
                                部分图像[x - col * 分割图像宽, y - row * 分割图像高] = bmMain.GetPixel(x, y);
                        }
                    }
                    // The "-row-col" suffix goes in before the last '.' in the path. For example,
                    // "a.jpg" at row 1, column 2 becomes "a-1-2.jpg".
                    图像文件名 = 目标图像文件.Insert(目标图像文件.LastIndexOf('.'), "-" + row.ToString() + "-" + col.ToString());
                    // The private 图像合并 paints the grid onto a white bitmap and saves it as JPEG
                    // under the suffixed name.
                    图像合并(部分图像, 图像文件名);
                }
            }
        }//end 图像分割

        /// <summary>
        /// 按指定的宽和高把图像文件分割成若干图像文件，不足的部分按实际大小保存。
        /// </summary>
        /// <param name="原图文件路径">待分割的图像文件。分割后图像文件名以左上角坐标命名。</param>
        /// <param name="分割图像宽">分割图像宽</param>
        /// <param name="分割图像高">分割图像高</param>
        public void 图像分割(string 原图文件路径, int 分割图像宽, int 分割图像高)
        {
            string 图像文件名;
            int x, y, 块宽, 块高;
            System.Drawing.Bitmap bmMain = new System.Drawing.Bitmap(原图文件路径);
            int width = bmMain.Width;
            int height = bmMain.Height;
            // Tiles are taken one column strip at a time, x outer and y inner, and the tile at the
            // right or bottom edge is cut to what remains: width 1000 with tiles of 300 gives x =
            // 0, 300, 600, 900 and a last width of 100.
            for (x = 0; x < width; x += 分割图像宽)
            {
                for (y = 0; y < height; y += 分割图像高)
                {
                    if (x + 分割图像宽 > width)
                        块宽 = width - x;
                    else
                        块宽 = 分割图像宽;
                    if (y + 分割图像高 > height)
                        块高 = height - y;
                    else
                        块高 = 分割图像高;
                    Rectangle rect = new Rectangle(x, y, 块宽, 块高);
                    // Clone copies the rectangle straight from the source in the source's pixel
                    // format, so edge tiles keep their smaller size without padding.
                    Bitmap bmPart = bmMain.Clone(rect, bmMain.PixelFormat);
                    // Names carry the top-left corner before the last '.', for example "a_300_0.jpg".
                    图像文件名 = 原图文件路径.Insert(原图文件路径.LastIndexOf('.'), "_" + x.ToString() + "_" + y.ToString());
                    bmPart.Save(图像文件名, System.Drawing.Imaging.ImageFormat.Jpeg);
                    bmPart.Dispose();
                }
            }
        }//end 图像分割

        /// <summary>
        /// 把部分图像的像素保存为图像文件
        /// </summary>
        /// <param name="部分图像"></param>
        /// <param name="图像文件名"></param>
        private static void 图像合并(System.Drawing.Color[,] 部分图像, string 图像文件名)
        {
            Bitmap bmNew = null;
            Graphics g;
            SolidBrush sbr;
            int x, y;
            try
            {
                // Array dimension 0 sets the bitmap width and dimension 1 its height.
                bmNew = new Bitmap(部分图像.GetLength(0), 部分图像.GetLength(1));
            }
            catch
            {
                // A failing constructor shows the sizes and ends the process with
                // Environment.Exit(0).
                System.Windows.Forms.MessageBox.Show("指定的宽度：" + 部分图像.GetLength(0) + "   高度：" + 部分图像.GetLength(1) + "，不合理，无法建立Bitmap", "错误！");
                System.Environment.Exit(0);
            }
            g = Graphics.FromImage(bmNew);
            g.Clear(Color.White);
            x = 0;
            while (x < 部分图像.GetLength(0))
            {
                y = 0;
                while (y < 部分图像.GetLength(1))
                {
                    // Cells with zero alpha draw nothing, leaving the white background from Clear.
                    sbr = new SolidBrush(部分图像[x, y]);
                    g.FillRectangle(sbr, x, y, 1, 1);
                    y += 1;
                }
                x = x + 1;
            }
            bmNew.Save(图像文件名, System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        /// <summary>
        /// 图像合并
        /// </summary>
        /// <param name="图像集"></param>
        public System.Drawing.Bitmap 图像合并(System.Collections.Generic.Dictionary<string, Bitmap> 图像集)
        {
            // The canvas is a fixed 2000×2000 bitmap; anything drawn past its edges is clipped.
            Bitmap bmNew = new Bitmap(2000, 2000);
            Graphics g = Graphics.FromImage(bmNew);
            g.Clear(Color.White);
            // Images are stacked diagonally in the dictionary's enumeration order, each at its own
            // size: the first at (0, 0), the second at (100, 100), the third at (200, 200); the
            // keys are not read.
            int yk = 100;
            int y = 0;
            foreach (System.Collections.Generic.KeyValuePair<string, Bitmap> kv in 图像集)
            {
                Bitmap 图像 = kv.Value;
                g.DrawImage(图像, y, y, 图像.Width, 图像.Height);
                y += yk;
            }
            // Only the Graphics is disposed; the returned bitmap belongs to the caller.
            g.Dispose();
            return bmNew;
        }

        /// <summary>
        /// 求等分图像的宽和高
        /// </summary>
        /// <param name="原图文件路径">原图文件路径</param>
        /// <param name="等分行数">等分的行数</param>
        /// <param name="等分列数">等分的列数</param>
        /// <param name="分割图像宽">输出参数：分割图像的宽。[不含右边]</param>
        /// <param name="分割图像高">输出参数：分割图像的高。[不含下边]</param>
        public void 求等分图像的宽和高(string 原图文件路径, int 等分行数, int 等分列数, ref int 分割图像宽, ref int 分割图像高)
        {
            // The file is loaded and passed to the Bitmap overload, which disposes it only when it
            // computes the sizes.
            System.Drawing.Bitmap bmMain = new System.Drawing.Bitmap(原图文件路径);
            求等分图像的宽和高(bmMain, 等分行数, 等分列数, ref 分割图像宽, ref 分割图像高);
        }//end 求等分图像的宽和高

        /// <summary>
        /// 求等分图像的宽和高
        /// </summary>
        /// <param name="原图">原图图片</param>
        /// <param name="等分行数">等份的行数</param>
        /// <param name="等分列数">等分的列数</param>
        /// <param name="分割图像宽">输出参数：分割图像的宽。[不含右边]</param>
        /// <param name="分割图像高">输出参数：分割图像的高。[不含下边]</param>
        public void 求等分图像的宽和高(System.Drawing.Bitmap 原图, int 等分行数, int 等分列数, ref int 分割图像宽, ref int 分割图像高)
        {
            // When both counts are 1, or either is below 1, a message box is shown and the ref
            // values stay as the caller passed them.
            if ((等分列数 == 1) && (等分行数 == 1))
            {
                System.Windows.Forms.MessageBox.Show("等分行数和列数都为1，不需要等分！");
            }
            else if ((等分列数 < 1) || (等分行数 < 1))
            {
                System.Windows.Forms.MessageBox.Show("等分行数或列数数值有误！无法执行！");
            }
            else
            {
                // Sizes round up so that the tiles cover the full side: 1000 wide in 3 columns
                // gives 333.33 → 334, leaving tiles of 334, 334 and 332 pixels.
                分割图像宽 = (int)Math.Ceiling(原图.Width / (double)等分列数);
                分割图像高 = (int)Math.Ceiling(原图.Height / (double)等分行数);
                // The passed bitmap is disposed here, so the caller must not use it afterwards.
                原图.Dispose();
            }
        }//end 求等分图像的宽和高
        #endregion "图像分割"

        #region "图像旋转"
        /// <summary>
        /// Rotates the image about its center onto a canvas sized to fit and saves it under the
        /// "000旋转" name in the source's format.
        /// </summary>
        public static string 旋转图像0(string 原图文件路径, float 旋转角)
        {
            FileInfo fh = new FileInfo(原图文件路径);
            string 旋转后的文件路径 = 原图文件路径.Replace(fh.Name, "000旋转" + fh.Name);

            // The remainder keeps the sign: a negative angle turns counterclockwise.
            float angle = 旋转角 % 360;
            // Image.FromFile keeps the source file open until the image is disposed.
            Image image = Bitmap.FromFile(原图文件路径);
            double cos, sin;
            int width, height;//被旋转图像的长和宽
            width = image.Width;
            height = image.Height;
            cos = Math.Cos(angle * Math.PI / 180);
            //pi/180的作用是把角度转换为弧度，弧度为1时候为57.2958度
            sin = Math.Sin(angle * Math.PI / 180);
            // The canvas is the rotated image's bounding box. At 30° a 400x300 image gives
            // 346.4+150 ≈ 496 wide and 200+259.8 ≈ 459 high.
            int picWidth = (int)(width * Math.Abs(cos) + height * Math.Abs(sin));
            int picHeight = (int)(width * Math.Abs(sin) + height * Math.Abs(cos));
            // A new Bitmap(w, h) starts fully transparent, so corners outside the rotated image
            // stay transparent in formats that keep alpha.
            Bitmap bmp = new Bitmap(picWidth, picHeight);   //创建一个空画板
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = InterpolationMode.Bilinear;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The offset centers the unrotated image on the canvas; in the 400×300 case at 30°,
            // (496-400)/2 = 48 and (459-300)/2 = 79, so the center falls at (248, 229).
            Point offset = new Point((picWidth - width) / 2, (picHeight - height) / 2);
            //画板改变坐标体系，原来坐标体系的左上角和右下角
            //以图片中心设置原点为参考坐标系原点
            //并实现overset旋转
            Rectangle rect = new Rectangle(offset.X, offset.Y, width, height);
            //保存坐标体系
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            GraphicsState gs = g.Save();

            //旋转之前，先把绘图中心移到原点，从最顶点的坐标体系
            g.TranslateTransform(center.X, center.Y); //改变坐标原点的位置，专职图像坐标而矩形位置不离
            // 负的角度-逆时针
            g.RotateTransform(angle); //以原点为中心  进行angle度的旋转
            // 回到切换坐标后的原点
            g.TranslateTransform(-center.X, -center.Y);
            //放置原图像到目标图像
            g.DrawImage(image, rect);
            // Translating to the center, rotating, then translating back turns the drawing about
            // the image center instead of the canvas origin; the transform is cleared once the
            // image is drawn.
            g.ResetTransform();
            //恢复保存状态的绘图图面
            g.Restore(gs);
            g.Dispose();
            // 保存旋转后的图片
            bmp.Save(旋转后的文件路径, Bitmap.FromFile(原图文件路径).RawFormat);
            return 旋转后的文件路径;
        }//end 旋转图像

        /// <summary>
        /// Same rotation as 旋转图像0, but the output name takes only the "000" prefix, the source is
        /// disposed before saving, and the file is saved without naming a format.
        /// </summary>
        public static string 旋转图像(string 原图文件路径, float 旋转角)
        {
            FileInfo fh = new FileInfo(原图文件路径);
            string 旋转后的文件路径 = 原图文件路径.Replace(fh.Name, "000" + fh.Name);
            // The remainder reduces 390 to 30 and leaves -30 as -30.
            float 角度 = 旋转角 % 360;
            Image 图像 = Bitmap.FromFile(原图文件路径);
            double cos, sin;
            int width, height;//被旋转图像的长和宽
            width = 图像.Width;
            height = 图像.Height;
            cos = Math.Cos(角度 * Math.PI / 180);
            //pi/180的作用是把角度转换为弧度，弧度为1时候为57.2958度
            sin = Math.Sin(角度 * Math.PI / 180);
            // The canvas is the rotated image's bounding box.
            int picWidth = (int)(width * Math.Abs(cos) + height * Math.Abs(sin));
            int picHeight = (int)(width * Math.Abs(sin) + height * Math.Abs(cos));
            picWidth = Math.Abs(picWidth);
            picHeight = Math.Abs(picHeight);

            Bitmap bmp = new System.Drawing.Bitmap(picWidth, picHeight);//创建一个空画板
            Graphics g = Graphics.FromImage(bmp);

            g.InterpolationMode = InterpolationMode.Bilinear;
            g.SmoothingMode = SmoothingMode.HighQuality;
            Point offset = new Point((picWidth - width) / 2, (picHeight - height) / 2);
            //画板改变坐标体系，原来坐标体系的左上角和右下角
            //以图片中心设置原点为参考坐标系原点
            //并实现overset旋转
            Rectangle rect = new Rectangle(offset.X, offset.Y, width, height);
            //保存坐标体系
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            GraphicsState gs = g.Save();

            //旋转之前，先把绘图中心移到原点，从最顶点的坐标体系
            g.TranslateTransform(center.X, center.Y);//改变坐标原点的位置，专职图像坐标而矩形位置不离
            // 负的角度-逆时针，正的角度-顺时针
            g.RotateTransform(角度); //以原点为中心  进行angle度的旋转,clockwise为正的反向顺时针，为负的方向逆时针
            // 回到切换坐标后的原点
            g.TranslateTransform(-center.X, -center.Y);
            //放置原图像到目标图像
            g.DrawImage(图像, rect);
            g.ResetTransform();
            //恢复保存状态的绘图图面
            g.Restore(gs);
            g.Dispose();
            // 保存旋转后的图片
            图像.Dispose();
            图像 = null;
            // Save without a format uses the bitmap's raw format; for a bitmap built in memory
            // GDI+ falls back to PNG, so the file holds PNG data whatever its extension.
            bmp.Save(旋转后的文件路径);
            return 旋转后的文件路径;
        }//end 旋转图像
        #endregion "图像旋转"

        #region "图像压缩放大缩小"
        /// <summary>
        /// 通用缩放图像函数。
        /// </summary>
        /// <param name="原图文件路径">原图文件路径。</param>
        /// <param name="宽度倍数">缩放后的图像宽度和原图像宽度的比。</param>
        /// <param name="高度倍数">缩放后的图像高度和原图像高度的比。</param>
        /// <returns>缩放后的图像文件路径。</returns>
        public static string 缩放图像(string 原图文件路径, float 宽度倍数,
            float 高度倍数)
        {
            FileInfo fh = new FileInfo(原图文件路径);
            //缩放后的图像文件
            string 缩放后的图像文件路径 = 原图文件路径.Replace(fh.Name, "000缩放" +
                 fh.Name);
            Bitmap bmMain = new Bitmap(原图文件路径);
            Bitmap bmNew;
            // Target sizes are truncated: factor 0.5 on an 801×601 image gives 400×300, and a
            // product below 1 makes the Bitmap constructor throw.
            bmNew = new Bitmap((int)(宽度倍数 * bmMain.Width), (int)(高度倍数 * bmMain.Height));
            Graphics grNew = Graphics.FromImage(bmNew);
            Rectangle rect = new Rectangle(0, 0, bmNew.Width, bmNew.Height);
            grNew.InterpolationMode = InterpolationMode.Bilinear;
            grNew.SmoothingMode = SmoothingMode.HighQuality;
            // DrawImage stretches the whole source into the target rectangle with bilinear
            // interpolation.
            grNew.DrawImage(bmMain, rect);
            grNew.Dispose();
            // The source is disposed before saving, which also frees its file.
            bmMain.Dispose();
            // Save without a format writes the bitmap in its own raw format, as in 旋转图像.
            bmNew.Save(缩放后的图像文件路径);
            return 缩放后的图像文件路径;
        }//end 缩放图像

        /// <summary>
        /// 同向等比缩放。
        /// </summary>
        /// <param name="原图文件路径">由待縮放的文件的路径。</param>
        /// <param name="宽高倍数">缩放后的图像宽/原图像宽=缩放后的图像高/原图像高。</param>
        /// <returns>缩放后的新图像文件路径。</returns>
        public static string 缩放图像(string 原图文件路径, float 宽高倍数)
        {
            // The same factor goes to both axes, so the aspect ratio is kept.
            return 缩放图像(原图文件路径, 宽高倍数, 宽高倍数);
        }//end 缩放图像

        /// <summary>
        /// 剪裁图像。
        /// </summary>
        /// <param name="左端">从图像左边剪裁掉的数量。[单位：px]</param>
        /// <param name="上端">从图像上边剪裁掉的数量。[单位：px]</param>
        /// <param name="右端">从图像右边剪裁掉的数量。[单位：px]</param>
        /// <param name="下端">从图像下边剪裁掉的数量。[单位：px]</param>
        /// <param name="原图文件路径">[Input] 原始图像的文件名及路径。</param>
        /// <returns>剪裁后的图像文件名。</returns>
        public static string 剪裁(string 原图文件路径, int 左端, int 上端, int 右端, int 下端)
        {
            FileInfo fh = new FileInfo(原图文件路径);
            string 剪裁后的文件路径 = 原图文件路径.Replace(fh.Name, "000剪裁" + fh.Name);
            Bitmap bmMainM;
            Bitmap bmNew;
            bmMainM = new Bitmap(原图文件路径);
            Rectangle r;
            Graphics g;
            // The canvas has the kept size; margins that add up to the full side or more make this
            // constructor throw.
            bmNew = new Bitmap(bmMainM.Width - 左端 - 右端, bmMainM.Height - 上端 - 下端);
            //首先从整幅图像整体剪取矩形
            r = new Rectangle(0 - 左端, 0 - 上端, bmNew.Width + 左端 + 右端, bmNew.Height + 上端 + 下端);
            g = Graphics.FromImage(bmNew);
            g.DrawImage(bmMainM, r);
            g.Dispose();
            // Saved without a format, as in 缩放图像.
            bmNew.Save(剪裁后的文件路径);
            return 剪裁后的文件路径;
        }//end 剪裁

        /// <summary>
        /// 浮点精度，剪裁图像。
        /// </summary>
        /// <param name="左端0">从图像左边剪裁掉的比例。</param>
        /// <param name="上端0">从图像上边剪裁掉的比例。</param>
        /// <param name="右端0">从图像右边剪裁掉的比例。</param>
        /// <param name="下端0">从图像下边剪裁掉的比例。</param>
        /// <param name="原图文件路径">[Input] 原始图像的文件名及路径。</param>
        /// <returns>剪裁后的图像文件名。</returns>
        public static string 剪裁(string 原图文件路径, double 左端0, double 上端0, double 右端0, double 下端0)
        {
            Bitmap bmNew = new Bitmap(原图文件路径);
            int width = bmNew.Width;
            int height = bmNew.Height;
            //偏移量为整数
            int left=(int)(width*左端0);
            int up = (int)(height*上端0);

            int right=(int)(width*右端0);
            int down=(int)(height*下端0);

            // Arguments follow the int overload's order: left, top, right, bottom.
            return 剪裁(原图文件路径, left, up, right, down);
        }//end 剪裁

        /// <summary>
        /// N位精度，剪裁图像。
        /// </summary>
        /// <param name="图宽度">原始图像的宽度。</param>
        /// <param name="左端1">从图像左边剪裁掉的比例[N位精度]。</param>
        /// <param name="上端1">从图像上边剪裁掉的比例[N位精度]。</param>
        /// <param name="右端1">从图像右边剪裁掉的比例[N位精度]。</param>
        /// <param name="下端1">从图像下边剪裁掉的比例[N位精度]。</param>
        /// <param name="原图文件路径">[Input] 原始图像的文件名及路径。</param>
        /// <returns>剪裁后的图像文件名。</returns>
        public static string 剪裁(string 原图文件路径, double 图宽度, double 左端1, double 上端1, double 右端1, double 下端1)
        {
            //N位精度计算
            int left, up, right, down;
            int oldWidth = new System.Drawing.Bitmap(原图文件路径).Width;
            // All four margins are scaled by the width ratio, top and bottom included: an image
            // 2000 wide with 图宽度 500 gives rate 4, so 上端1 12.5 becomes 50.
            double rate = oldWidth / 图宽度;
            left = (int)(左端1 * rate);
            up = (int)(上端1 * rate);
            right = (int)(右端1 * rate);
            down = (int)(下端1 * rate);
            return 剪裁(原图文件路径, left, up, right, down);
        }//end 剪裁

        /// <summary>
        /// 图像缩容
        /// </summary>
        /// <param name="原图像文件">待抽取的图像文件</param>
        /// <param name="目标图像文件">缩小并抽取指定图像文件</param>
        /// <param name="缩放倍数">缩小到原图像的倍数[按缩放倍数缩放。倍数要小于等于1。]</param>
        /// <param name="目标图像类型">目标图像的类型</param>
        public static void 图像缩容(string 原图像文件, string 目标图像文件, double 缩放倍数, string 目标图像类型)
        {
            Bitmap image = new Bitmap(原图像文件);
            // The scaled size is truncated: 缩放倍数 0.25 on 1023×767 gives 255×191.
            int 缩小宽度 = (int)(image.Width * 缩放倍数);
            int 缩小高度 = (int)(image.Height * 缩放倍数);

            // Unknown type names fall back to JPEG.
            ImageFormat imageFormat = 取得图像类型(目标图像类型);
            System.Drawing.Image thumbnailImage =
                image.GetThumbnailImage(缩小宽度, 缩小高度, null, System.IntPtr.Zero);
            thumbnailImage.Save(目标图像文件, imageFormat);
            thumbnailImage.Dispose();
            image.Dispose();
            // A full garbage collection is forced after both images are disposed.
            GC.Collect();
        }//end 图像缩容

        /// <summary>
        /// 返回图片类型
        /// </summary>
        /// <param name="图像类型名称">图片类型名称</param>
        /// <returns></returns>
        private static ImageFormat 取得图像类型(object 图像类型名称)
        {
            // Returns the ImageFormat whose lowercase name matches, checking "bmp" first; anything
            // else, "jpg" included, gives Jpeg, and a null argument fails at ToLower.
            ImageFormat imageFormat;
            // The argument must be a string, or this cast throws. Matching ignores case, so "PNG"
            // gives PNG.
            string 类型名 = ((string)图像类型名称).ToLower();
            // 确定图象的类型
            bool bb_emf = 类型名 == "emf";
            bool bb_Exif = 类型名 == "exif";
            bool bb_gif = 类型名 == "gif";
            // The icon format is matched only by the name "icon" and the in-memory bitmap format
            // only by "membmp".
            bool bb_Icon = 类型名 == "icon";
            bool bb_MemoryBMP = 类型名 == "membmp";
            bool bb_PNG = 类型名 == "png";
            bool bb_TIFF = 类型名 == "tiff";
            bool bb_WMF = 类型名 == "wmf";
            imageFormat = null;
            if (类型名 == "bmp")
            {
                imageFormat = ImageFormat.Bmp;
            }
            else if (bb_emf)
            {
                imageFormat = ImageFormat.Emf;
            }
            else if (bb_Exif)
            {
                imageFormat = ImageFormat.Exif;
            }
            else if (bb_gif)
            {
                imageFormat = ImageFormat.Gif;
            }
            else if (bb_Icon)
            {
                imageFormat = ImageFormat.Icon;
            }
            else if (bb_MemoryBMP)
            {
                imageFormat = ImageFormat.MemoryBmp;
            }
            else if (bb_PNG)
            {
                imageFormat = ImageFormat.Png;
            }
            else if (bb_TIFF)
            {
                imageFormat = ImageFormat.Tiff;
            }
            else if (bb_WMF)
            {
                imageFormat = ImageFormat.Wmf;
            }
            else
            {
                imageFormat = ImageFormat.Jpeg;
            }
            return imageFormat;
        }//取得图像类型

        
                /// <summary>
                /// 图象压缩
                /// </summary>
        /// <param name="原图像文件">待抽取的图像文件</param>
        /// <param name="目标图像文件">缩小并抽取指定图像文件</param>
        /// <param name="缩放倍数">缩小到原图像的倍数[按缩放倍数缩放。倍数要小于等于1。]</param>
        /// <param name="参数1">[为OctreeQuantizer的构造函数的第一个参数]</param>
        /// <param name="参数2">[为OctreeQuantizer的构造函数的第二个参数]</param>
        /// <param name="目标图像类型">目标图像的类型</param>
        public static void 图像缩容(string 原图像文件, string 目标图像文件, double 缩放倍数, int 参数1, int 参数2, string 目标图像类型)
        {
            // Same thumbnail step as the four-argument 图像缩容, followed by palette reduction.
            Bitmap image = new System.Drawing.Bitmap(原图像文件);
            int 缩小宽度 = (int)(image.Width * 缩放倍数);
            int 缩小高度 = (int)(image.Height * 缩放倍数);

            ImageFormat imageFormat = 取得图像类型(目标图像类型);
            System.Drawing.Image thumbnailImage = 
                              image.GetThumbnailImage(缩小宽度, 缩小高度, null, System.IntPtr.Zero);

            // 参数1 and 参数2 go straight into the OctreeQuantizer constructor.
            OctreeQuantizer quantizer = new OctreeQuantizer(参数1, 参数2);
            // The quantized bitmap is saved in the chosen format and disposed when the using block
            // ends; the thumbnail is disposed after it.
            using (Bitmap quantized = (Bitmap)quantizer.Quantize(thumbnailImage))
            {
                quantized.Save(目标图像文件, imageFormat);
            }
            thumbnailImage.Dispose();
        }//end 图象压缩
        #endregion "图像压缩放大缩"



	}// end 图像
}// end namespace
