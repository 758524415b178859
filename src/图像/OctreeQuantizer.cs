using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Torvaza.图像
{
    /// <summary>
    /// 八叉树颜色量化：图像先缩到指定的像素框之内，再用八叉树把颜色减到至多256色，得到8位索引色图像。
    /// </summary>
    public class OctreeQuantizer
    {
        private int _长度;
        private int _宽度;
        private int _叶子数;
        private List<节点>[] _可合并;

        /// <summary>
        /// 八叉树颜色量化器。
        /// </summary>
        /// <param name="长度">图像长边的最大像素数[单位：px]</param>
        /// <param name="宽度">图像短边的最大像素数[单位：px]</param>
        public OctreeQuantizer(int 长度, int 宽度)
        {
            _长度 = 长度;
            _宽度 = 宽度;
        }

        /// <summary>
        /// 量化图像：超出像素框时按比例缩小，颜色减到至多256色。
        /// </summary>
        /// <param name="image">原图像</param>
        /// <returns>8位索引色的新图像</returns>
        public Bitmap Quantize(Image image)
        {
            double 比例 = Math.Min(1d, Math.Min(_长度 / (double)Math.Max(image.Width, image.Height), _宽度 / (double)Math.Min(image.Width, image.Height)));
            int width = Math.Max(1, (int)Math.Round(image.Width * 比例));
            int height = Math.Max(1, (int)Math.Round(image.Height * 比例));
            int[] 像素 = new int[width * height];
            using (Bitmap 原图 = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(原图))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(image, new Rectangle(0, 0, width, height));
                }
                BitmapData 原数据 = 原图.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(IntPtr.Add(原数据.Scan0, y * 原数据.Stride), 像素, y * width, width);
                }
                原图.UnlockBits(原数据);
            }

            // 建树：每个颜色沿RGB各位逐层下到第8层的叶子，叶子多于256个时合并最深层的节点
            _叶子数 = 0;
            _可合并 = new List<节点>[8];
            for (int i = 0; i < 8; i++)
            {
                _可合并[i] = new List<节点>();
            }
            节点 根 = new 节点();
            foreach (int argb in 像素)
            {
                加入颜色(根, argb, 0);
                while (_叶子数 > 256)
                {
                    合并();
                }
            }

            List<Color> 调色板 = new List<Color>();
            编号(根, 调色板);
            Bitmap 结果 = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette palette = 结果.Palette;
            for (int i = 0; i < 调色板.Count; i++)
            {
                palette.Entries[i] = 调色板[i];
            }
            结果.Palette = palette;
            BitmapData 数据 = 结果.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte[] 行 = new byte[数据.Stride];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    行[x] = (byte)查找(根, 像素[y * width + x]);
                }
                Marshal.Copy(行, 0, IntPtr.Add(数据.Scan0, y * 数据.Stride), 数据.Stride);
            }
            结果.UnlockBits(数据);
            return 结果;
        }

        private class 节点
        {
            public bool 是叶子;
            public int 像素数;
            public long 红, 绿, 蓝;
            public int 索引;
            public 节点[] 子 = new 节点[8];
        }

        private static int 子序号(int argb, int 层)
        {
            int shift = 7 - 层;
            return (((argb >> (16 + shift)) & 1) << 2) | (((argb >> (8 + shift)) & 1) << 1) | ((argb >> shift) & 1);
        }

        private void 加入颜色(节点 当前, int argb, int 层)
        {
            while (!当前.是叶子)
            {
                int k = 子序号(argb, 层);
                if (当前.子[k] == null)
                {
                    当前.子[k] = new 节点();
                    if (层 == 7)
                    {
                        当前.子[k].是叶子 = true;
                        _叶子数++;
                    }
                    else
                    {
                        _可合并[层 + 1].Add(当前.子[k]);
                    }
                }
                当前 = 当前.子[k];
                层++;
            }
            当前.像素数++;
            当前.红 += (argb >> 16) & 0xFF;
            当前.绿 += (argb >> 8) & 0xFF;
            当前.蓝 += argb & 0xFF;
        }

        /// <summary>
        /// 把最深一层中最后加入的节点的子叶合为一个叶子。
        /// </summary>
        private void 合并()
        {
            int 层 = 7;
            while (_可合并[层].Count == 0)
            {
                层--;
            }
            节点 n = _可合并[层][_可合并[层].Count - 1];
            _可合并[层].RemoveAt(_可合并[层].Count - 1);
            for (int k = 0; k < 8; k++)
            {
                if (n.子[k] != null)
                {
                    n.像素数 += n.子[k].像素数;
                    n.红 += n.子[k].红;
                    n.绿 += n.子[k].绿;
                    n.蓝 += n.子[k].蓝;
                    n.子[k] = null;
                    _叶子数--;
                }
            }
            n.是叶子 = true;
            _叶子数++;
        }

        private static void 编号(节点 n, List<Color> 调色板)
        {
            if (n.是叶子)
            {
                n.索引 = 调色板.Count;
                调色板.Add(Color.FromArgb((int)(n.红 / n.像素数), (int)(n.绿 / n.像素数), (int)(n.蓝 / n.像素数)));
                return;
            }
            foreach (节点 c in n.子)
            {
                if (c != null)
                {
                    编号(c, 调色板);
                }
            }
        }

        private static int 查找(节点 n, int argb)
        {
            for (int 层 = 0; !n.是叶子; 层++)
            {
                n = n.子[子序号(argb, 层)];
            }
            return n.索引;
        }
    }
}
