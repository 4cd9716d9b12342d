using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using C.Tools;
using Xunit;

namespace Tests
{
    public class CToolsTests
    {
        private const RotateFlipType NoRotation = RotateFlipType.RotateNoneFlipNone;

        private static Bitmap Filled(int width, int height, Color color, PixelFormat format = PixelFormat.Format32bppArgb)
        {
            Bitmap bitmap = new Bitmap(width, height, format);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(color);
            }
            return bitmap;
        }

        private static string TempPng()
        {
            // GUID names keep tests from overwriting each other's files.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        }

        private static Size SavedSize(string path)
        {
            // Disposing the image releases the file lock that Image.FromFile holds, so File.Delete
            // can succeed.
            using (Image image = Image.FromFile(path))
            {
                return image.Size;
            }
        }

        [Fact]
        public void ThumbnailByPercent()
        {
            Assert.Equal(new Size(100, 50), new ImageClass(Filled(200, 100, Color.Red)).GetImage(0.5).Size);

            string path = TempPng();
            // A 100x50 thumbnail rotated 90 degrees is saved as 50x100.
            Assert.True(new ImageClass(Filled(200, 100, Color.Red)).SaveImage(0.5, path, ImageFormat.Png, RotateFlipType.Rotate90FlipNone));
            Assert.Equal(new Size(50, 100), SavedSize(path));
            File.Delete(path);
        }

        [Fact]
        public void ResizeToExactSize()
        {
            // The exact size ignores aspect ratio, so 200x100 becomes 30x40.
            Bitmap bitmap = new ImageClass(Filled(200, 100, Color.Red)).GetImage_Graphics(30, 40, NoRotation, false);
            Assert.Equal(new Size(30, 40), bitmap.Size);
            // The centre pixel is checked, away from the edges where resampling can blend colours.
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(15, 20).ToArgb());

            MemoryStream stream = new ImageClass(Filled(200, 100, Color.Red)).GetImage_Graphics(30, 40, ImageFormat.Png, NoRotation, false);
            Assert.Equal(new Size(30, 40), Image.FromStream(stream).Size);

            string path = TempPng();
            Assert.True(new ImageClass(Filled(200, 100, Color.Red)).SaveImage_Graphics(30, 40, path, ImageFormat.Png, NoRotation, false));
            Assert.Equal(new Size(30, 40), SavedSize(path));
            File.Delete(path);
        }

        [Fact]
        public void ResizeByPercent()
        {
            // Halving gives 100x50 and rotating gives 50x100; (25,50) is its centre.
            Bitmap bitmap = new ImageClass(Filled(200, 100, Color.Blue)).GetImage_Graphics(0.5, RotateFlipType.Rotate90FlipNone, false);
            Assert.Equal(new Size(50, 100), bitmap.Size);
            Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(25, 50).ToArgb());

            MemoryStream stream = new ImageClass(Filled(200, 100, Color.Blue)).GetImage_Graphics(0.5, ImageFormat.Png, NoRotation, false);
            Assert.Equal(new Size(100, 50), Image.FromStream(stream).Size);

            string path = TempPng();
            Assert.True(new ImageClass(Filled(200, 100, Color.Blue)).SaveImage_Graphics(0.5, path, ImageFormat.Png, NoRotation, false));
            Assert.Equal(new Size(100, 50), SavedSize(path));
            File.Delete(path);
        }

        [Fact]
        public void SizeThatRoundsToZeroGivesNothing()
        {
            // Scaling 200x100 by 0.001 gives 0.2x0.1, which rounds to zero, so every variant
            // returns null or false.
            Assert.Null(new ImageClass(Filled(200, 100, Color.Red)).GetImage(0.001));
            Assert.False(new ImageClass(Filled(200, 100, Color.Red)).SaveImage(0.001, TempPng(), ImageFormat.Png, NoRotation));
            Assert.Null(new ImageClass(Filled(200, 100, Color.Red)).GetImage_Graphics(0.001, NoRotation, false));
            Assert.Null(new ImageClass(Filled(200, 100, Color.Red)).GetImage_Graphics(0.001, ImageFormat.Png, NoRotation, false));
            Assert.False(new ImageClass(Filled(200, 100, Color.Red)).SaveImage_Graphics(0.001, TempPng(), ImageFormat.Png, NoRotation, false));
        }

        [Fact]
        public void PathThatCannotBeWrittenGivesFalse()
        {
            // The GUID-named directory never exists, so each save must fail and report false
            // rather than throw.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "missing", "out.png");
            Assert.False(new ImageClass(Filled(200, 100, Color.Red)).SaveImage(0.5, path, ImageFormat.Png, NoRotation));
            Assert.False(new ImageClass(Filled(200, 100, Color.Red)).SaveImage_Graphics(30, 40, path, ImageFormat.Png, NoRotation, false));
            Assert.False(new ImageClass(Filled(200, 100, Color.Red)).SaveImage_Graphics(0.5, path, ImageFormat.Png, NoRotation, false));
        }

        [Fact]
        public void ImgCutCropsTheArea()
        {
            Bitmap source = Filled(100, 60, Color.Red);
            using (Graphics graphics = Graphics.FromImage(source))
            {
                graphics.FillRectangle(Brushes.Blue, 50, 20, 20, 20);
            }

            Bitmap cut = new ImageClass(source).ImgCut(50, 20, 20, 20, true);

            Assert.Equal(new Size(20, 20), cut.Size);
            // A BitmapCompare result of 0 means the cut matches a solid blue 20x20 bitmap.
            Assert.Equal(0, ImageClass.BitmapCompare(Filled(20, 20, Color.Blue), cut));
        }

        [Fact]
        public void AddBitmapDrawsTheUpperOverTheLower()
        {
            Bitmap down = Filled(20, 20, Color.Green);
            Bitmap up = Filled(40, 40, Color.White);
            using (Graphics graphics = Graphics.FromImage(up))
            {
                graphics.FillRectangle(Brushes.Red, 10, 10, 10, 10);
            }

            // The red square of up sits at 10..19, but the result is red at 0..9, so the last two
            // arguments offset into up rather than into down.
            Bitmap result = ImageClass.AddBitmap(down, up, 10, 10);

            // The drawing happens in place on down, and down itself is returned.
            Assert.Same(down, result);
            Assert.Equal(Color.Red.ToArgb(), result.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), result.GetPixel(9, 9).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), result.GetPixel(15, 15).ToArgb());
        }

        [Fact]
        public void ImageCompareStringWithImgToStr()
        {
            Bitmap red = Filled(10, 10, Color.Red);
            Bitmap blue = Filled(10, 10, Color.Blue);

            // The first argument may be a Bitmap or the string made by ImgToStr.
            Assert.True(ImageClass.ImageCompareString(red, Filled(10, 10, Color.Red)));
            Assert.False(ImageClass.ImageCompareString(red, blue));
            Assert.True(ImageClass.ImageCompareString(ImageClass.ImgToStr(red), Filled(10, 10, Color.Red)));
            Assert.False(ImageClass.ImageCompareString(ImageClass.ImgToStr(red), blue));
        }

        [Fact]
        public void BitmapCompareFindsTheFirstDifference()
        {
            Bitmap first = Filled(3, 3, Color.Red);
            Bitmap changed = Filled(3, 3, Color.Red);
            changed.SetPixel(2, 1, Color.Blue);

            foreach (Func<Bitmap, Bitmap, int> compare in new Func<Bitmap, Bitmap, int>[] { ImageClass.BitmapCompare, ImageClass.BitmapCompare2, ImageClass.BitmapCompare3 })
            {
                Assert.Equal(0, compare(first, Filled(3, 3, Color.Red)));
                Assert.NotEqual(0, compare(first, changed));
            }
            // BitmapCompare returns the ARGB difference at the first mismatch: Red is -65536 and
            // Blue is -16776961, which gives 16711425.
            Assert.Equal(Color.Red.ToArgb() - Color.Blue.ToArgb(), ImageClass.BitmapCompare(first, changed));
            // BitmapCompare2 gives the same result for red in 24bpp as for red in 32bpp, so the
            // pixel format does not change it.
            Assert.Equal(0, ImageClass.BitmapCompare2(first, Filled(3, 3, Color.Red, PixelFormat.Format24bppRgb)));
            Assert.Equal(0, ImageClass.MemoryCompare(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
            // Like memcmp, the first differing byte decides the sign: 2 < 3 gives a negative
            // result.
            Assert.True(ImageClass.MemoryCompare(new byte[] { 1, 2 }, new byte[] { 1, 3 }) < 0);
        }

        [Fact]
        public void BitmapCompareOfNullOrOtherSizes()
        {
            foreach (Func<Bitmap, Bitmap, int> compare in new Func<Bitmap, Bitmap, int>[] { ImageClass.BitmapCompare, ImageClass.BitmapCompare2, ImageClass.BitmapCompare3 })
            {
                // All three comparers return -1 for a null bitmap and -2 when the widths differ;
                // heights of 7 and 3 give 4.
                Assert.Equal(-1, compare(null, Filled(3, 3, Color.Red)));
                Assert.Equal(-2, compare(Filled(3, 3, Color.Red), Filled(5, 3, Color.Red)));
                Assert.Equal(4, compare(Filled(3, 7, Color.Red), Filled(3, 3, Color.Red)));
            }
        }

        [Fact]
        public void LdistanceCountsEdits()
        {
            // Three edits: k to s, e to i, and an inserted g.
            Assert.Equal(3, LeastDistance.Ldistance("kitten", "sitting"));
            // Against an empty string the distance is the other string's length.
            Assert.Equal(3, LeastDistance.Ldistance("", "abc"));
            Assert.Equal(2, LeastDistance.Ldistance("ab", ""));
        }
    }
}
