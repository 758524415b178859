/*
 * Runs the 图像 image routines and OctreeQuantizer on small generated bitmaps: cropping, tiling,
 * stacking, rotating, scaling, shrinking with and without palette quantization, and batch type
 * conversion. 图 draws a known layout of red, blue and one green column, so expected colours follow
 * from pixel positions. 近 compares colours with a tolerance for resampled output, and 头 tells the
 * written format from the file's leading bytes rather than from its extension.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Torvaza.图像;
using Xunit;

namespace Torvaza.Tests
{
    using 图像 = Torvaza.图像.图像;

    public class ImageTests
    {
        /// <summary>A w×h image: top half red, bottom half blue, a green column at x = gx, saved in the given format.</summary>
        internal static string 图(string dir, string name, int w, int h, int gx, ImageFormat fmt)
        {
            string path = Path.Combine(dir, name);
            using (var b = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                        b.SetPixel(x, y, x == gx ? Color.Lime : y < h / 2 ? Color.Red : Color.Blue);
                b.Save(path, fmt);
            }
            return path;
        }

        private static bool 近(Color c, Color e)
        {
            // Each channel must differ by less than 40 and the pixel must be fully opaque, so
            // colours blended by resampling still match.
            return Math.Abs(c.R - e.R) < 40 && Math.Abs(c.G - e.G) < 40 && Math.Abs(c.B - e.B) < 40 && c.A == 255;
        }

        private static string 头(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            // PNG files begin with 0x89 'P', JPEG with 0xFF 0xD8 and GIF with 'G' 'I'; anything
            // else gives "?".
            return b[0] == 0x89 && b[1] == 'P' ? "png" : b[0] == 0xFF && b[1] == 0xD8 ? "jpeg" : b[0] == 'G' && b[1] == 'I' ? "gif" : "?";
        }

        [Fact]
        public void 剪裁图像_KeepsColoursOfA32BitSourceWithOddRows()
        {
            // 50 px rows: 150 bytes at 3 a pixel, 152 with the row padding
            string src = 图(Ui.TempDir(), "a.png", 50, 40, 20, ImageFormat.Png);
            Bitmap cut = null;
            // The margins come off the edges: 50 − 8 − 0 = 42 wide and 40 − 5 − 5 = 30 high. Cut
            // pixel (x, y) is source pixel (x + 8, y + 5), so (12, 3) lands on the green column at
            // x = 20.
            string file = new 图像().剪裁图像(src, 8, 0, 5, 5, ref cut);
            Assert.True(File.Exists(file));
            Assert.Equal(new Size(42, 30), cut.Size);
            Assert.Equal(Color.Red.ToArgb(), cut.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), cut.GetPixel(12, 3).ToArgb());
            // source row 34: the lower part is blue, not transparent
            Assert.Equal(Color.Blue.ToArgb(), cut.GetPixel(41, 29).ToArgb());
        }

        [Fact]
        public void 图像分割_CutsTilesAndEdgeRemainders()
        {
            // a dot in a folder name, as in "C:\Users\a.b\"
            string dir = Directory.CreateDirectory(Path.Combine(Ui.TempDir(), "v1.2")).FullName;
            string src = 图(dir, "t.png", 100, 60, 85, ImageFormat.Png);
            // Tiles start every 40 px: x = 0, 40, 80 across 100 px and y = 0, 40 down 60 px,
            // giving six files named by x then y. Tiles on the right and bottom edges hold only
            // the 20 px remainder, and the last tile's pixel (15, 10) is source (95, 50), in the
            // blue half.
            new 图像().图像分割(src, 40, 40);
            var tiles = Directory.GetFiles(dir, "t_*").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "t_0_0.png", "t_0_40.png", "t_40_0.png", "t_40_40.png", "t_80_0.png", "t_80_40.png" }, tiles);
            using (var first = new Bitmap(Path.Combine(dir, "t_0_0.png")))
            using (var last = new Bitmap(Path.Combine(dir, "t_80_40.png")))
            {
                Assert.True(近(first.GetPixel(20, 20), Color.Red));
                Assert.Equal(new Size(20, 20), last.Size);
                Assert.True(近(last.GetPixel(15, 10), Color.Blue));
            }
            new 图像().图像分割(src, Path.Combine(dir, "u.png"), 60, 40);
            Assert.True(File.Exists(Path.Combine(dir, "u-1-1.png")));
        }

        [Fact]
        public void 图像合并_StacksImagesEvery100Px()
        {
            var set = new Dictionary<string, Bitmap>();
            foreach (var c in new[] { Color.Red, Color.Blue })
            {
                var b = new Bitmap(150, 150);
                using (var g = Graphics.FromImage(b)) g.Clear(c);
                set.Add(c.Name, b);
            }
            // The second image is placed 100 px along from the first on a 2000×2000 canvas and
            // overlaps it. So (120, 120) shows blue, (50, 50) keeps red, and the uncovered area
            // stays white.
            Bitmap m = new 图像().图像合并(set);
            Assert.Equal(new Size(2000, 2000), m.Size);
            Assert.Equal(Color.Red.ToArgb(), m.GetPixel(50, 50).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), m.GetPixel(120, 120).ToArgb());
            Assert.Equal(Color.White.ToArgb(), m.GetPixel(1990, 10).ToArgb());
        }

        [Theory] // 400·cos30° + 300·sin30° = 496.4 wide, 400·sin30° + 300·cos30° = 459.8 high
        [InlineData(true)]
        [InlineData(false)]
        public void 旋转图像_CanvasIsTheRotatedBoundingBox(bool 零)
        {
            string src = 图(Ui.TempDir(), "r.png", 400, 300, -1, ImageFormat.Png);
            string file = 零 ? 图像.旋转图像0(src, 30) : 图像.旋转图像(src, 30);
            // Both rotation methods must give a 496×459 canvas, because the sizes 496.4 and 459.8
            // are truncated, not rounded.
            using (var b = new Bitmap(file)) Assert.Equal(new Size(496, 459), b.Size);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void 旋转图像_NegativeAngleTurnsCounterclockwise(bool 零)
        {
            string dir = Ui.TempDir();
            string src = Path.Combine(dir, "m.png");
            using (var b = new Bitmap(400, 300))
            {
                using (var g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Red, 360, 140, 40, 20);
                }
                b.Save(src, ImageFormat.Png);
            }
            // the marker 180 px right of the centre goes to (248 + 155.9, 229 ∓ 90) on the 496×459 canvas
            using (var b = new Bitmap(零 ? 图像.旋转图像0(src, -30) : 图像.旋转图像(src, -30)))
            {
                // The marker's centre is 180 px right of the image centre. Turned by −30° it rises
                // by 180 · sin 30° = 90 to row 139, while row 319, where a clockwise turn would
                // put it, must not be red.
                Assert.True(近(b.GetPixel(404, 139), Color.Red));
                Assert.False(近(b.GetPixel(404, 319), Color.Red));
            }
        }

        [Fact]
        public void 缩放图像_TruncatesSizes()
        {
            string src = 图(Ui.TempDir(), "s.png", 101, 60, 50, ImageFormat.Png);
            // Width and height take separate factors: 101 × 0.5 = 50.5 is cut to 50, and 60 × 2
            // gives 120.
            using (var b = new Bitmap(图像.缩放图像(src, 0.5f, 2f))) Assert.Equal(new Size(50, 120), b.Size);
        }

        [Fact]
        public void 图像缩容_UpperCaseTypeNameSavesThatFormat()
        {
            string dir = Ui.TempDir();
            string src = 图(dir, "p.png", 200, 100, 10, ImageFormat.Png);
            string dst = Path.Combine(dir, "q.PNG");
            // The type name is in capitals and the destination ends in .PNG, yet the file must
            // still start as a PNG. The factor 0.5 halves 200×100 to 100×50.
            图像.图像缩容(src, dst, 0.5, "PNG");
            Assert.Equal("png", 头(dst));
            using (var b = new Bitmap(dst)) Assert.Equal(new Size(100, 50), b.Size);
        }

        /// <summary>A 256×64 picture with 4096 colours: red across, green down the rows, blue in blocks.</summary>
        private static string 彩图(string dir)
        {
            string path = Path.Combine(dir, "c.png");
            using (var b = new Bitmap(256, 64))
            {
                for (int y = 0; y < 64; y++)
                    for (int x = 0; x < 256; x++)
                        b.SetPixel(x, y, Color.FromArgb(x / 16 * 17, y / 4 * 17, (x % 16) * 17));
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void 图像缩容_Quantized_HasAPaletteOfAtMost256CloseColours()
        {
            string dir = Ui.TempDir();
            string src = 彩图(dir);
            string dst = Path.Combine(dir, "o.png");
            // A factor of 1 and a 1500×1500 box larger than the picture keep its size, so output
            // and source can be compared pixel for pixel.
            图像.图像缩容(src, dst, 1, 1500, 1500, "png");
            using (var o = new Bitmap(dst))
            using (var s = new Bitmap(src))
            {
                Assert.Equal(PixelFormat.Format8bppIndexed, o.PixelFormat);
                Assert.Equal(s.Size, o.Size);
                var used = new HashSet<int>();
                double err = 0;
                for (int y = 0; y < 64; y++)
                    for (int x = 0; x < 256; x++)
                    {
                        Color a = s.GetPixel(x, y), b = o.GetPixel(x, y);
                        used.Add(b.ToArgb());
                        err += Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
                    }
                Assert.InRange(used.Count, 64, 256);
                // below 17 a channel, the mean error of a uniform 64-colour palette (2 bits a channel) on these steps of 17
                Assert.InRange(err / (256 * 64 * 3), 0, 16.9);
            }
        }

        [Fact]
        public void 图像缩容_Quantized_KeepsFewColoursExactly()
        {
            string dir = Ui.TempDir();
            string src = 图(dir, "f.png", 60, 40, 30, ImageFormat.Png);
            string dst = Path.Combine(dir, "f.gif");
            图像.图像缩容(src, dst, 1, 1500, 1500, "gif");
            Assert.Equal("gif", 头(dst));
            using (var o = new Bitmap(dst))
            {
                Assert.Equal(Color.Red.ToArgb(), o.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), o.GetPixel(30, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), o.GetPixel(59, 39).ToArgb());
            }
        }

        [Theory]
        [InlineData(200, 100, 150, 60, 120, 60)]   // the short side binds: 60 / 100
        [InlineData(100, 200, 150, 60, 60, 120)]   // the same box fits a portrait picture
        public void OctreeQuantizer_FitsTheLongAndShortSidesIntoTheBox(int w, int h, int 长度, int 宽度, int ew, int eh)
        {
            // The longer side is fitted to 长度 and the shorter to 宽度, and the smaller factor wins.
            // For 200×100 the factors are 150 / 200 = 0.75 and 60 / 100 = 0.6, so 0.6 gives
            // 120×60; the portrait 100×200 gives 60×120 the same way.
            using (var b = new Bitmap(w, h))
            using (var q = new OctreeQuantizer(长度, 宽度).Quantize(b))
                Assert.Equal(new Size(ew, eh), q.Size);
        }

        [Fact]
        public void 图像类型转换_SavesSourceTypeFilesAsGif()
        {
            string dir = Ui.TempDir();
            图(dir, "a.jpg", 20, 20, 3, ImageFormat.Jpeg);
            图(dir, "b.png", 20, 20, 3, ImageFormat.Png);
            相片纠正.图像类型转换(dir, ".jpg", "TARGET_EXTENSION");
            // ".jpg" in the path is replaced by the target type
            Assert.Equal("gif", 头(Path.Combine(dir, "aTARGET_EXTENSION")));
            // The JPEG source stays beside its converted copy, and b.png, of another type, is left
            // alone, so the folder holds three files.
            Assert.Equal(3, Directory.GetFiles(dir).Length);
        }
    }
}
