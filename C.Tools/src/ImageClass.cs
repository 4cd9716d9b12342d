/*
 * Wraps one Image in ResourceImage and derives resized, rotated, cropped or re-encoded copies of
 * it, next to static helpers that layer, encode, compare and capture bitmaps. Every resize
 * overload except the two GetImage ones first applies RotateFlip to ResourceImage in place. Each
 * then puts the target size in _newWidth and _newHeight, builds the copy with GetThumbnailImage or
 * by bicubic drawing onto a new Bitmap, and returns, streams or saves it. All GetImage, SaveImage,
 * GetImage_Graphics and SaveImage_Graphics overloads dispose ResourceImage in a finally block, so
 * an instance serves one such call, and they turn any exception into null or false.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace C.Tools
{
    /// <summary>
	/// 图片处理类集
	/// </summary>
	public class ImageClass
    {
        /// <summary>
        /// 原图片对象
        /// </summary>
		public Image ResourceImage;
        /// <summary>
        /// Set only by the two constructors that take an image. Assigning ResourceImage later, or
        /// rotating it, leaves these values unchanged, yet WidthAndHeight reads them.
        /// </summary>
        public int _resourceWidth;
        public int _resourceHeight;

        /// <summary>
        /// Bound to the C runtime's memcmp and used only by MemoryCompare. It compares count bytes
        /// from the start of both arrays and returns a negative, zero or positive value, set by the
        /// first byte that differs.
        /// </summary>
        [DllImport("msvcrt.dll", SetLastError = false, CharSet = CharSet.Ansi)]
        private static extern int memcmp(byte[] b1, byte[] b2, IntPtr count);

        /// <summary>
        /// Width
        /// </summary>
        private int _newWidth;
        /// <summary>
        /// Height
        /// </summary>
        private int _newHeight;

        /// <summary>
        /// GDI block transfer, used only by CutImageWithDll. Its return value is ignored there.
        /// </summary>
        [DllImport("Gdi32.dll")]
        internal static extern int BitBlt(IntPtr hdcDest, int xDest, int yDest, int w, int h, IntPtr hdcSrc, int xSrc, int ySrc, int RasterOp);

        /// <summary>
        /// 获取源文件全路径对象
        /// </summary>
        /// <param name="ImageFileName">源文件全路径</param>
		public ImageClass(string ImageFileName)
        {
            // The image is decoded from the file, and GDI+ keeps that file open until
            // ResourceImage is disposed. A missing file or an unreadable format throws here, and
            // the constructor lets that exception out.
            ResourceImage = Image.FromFile(ImageFileName);
            _resourceWidth = ResourceImage.Width;
            _resourceHeight = ResourceImage.Height;
        }

        /// <summary>
        /// 获取源Image对象
        /// </summary>
        /// <param name="ImgObj">Image对象</param>
        public ImageClass(Image ImgObj)
        {
            // Keeps the caller's own object, not a copy. Since the resize overloads dispose
            // ResourceImage, they also dispose the image the caller passed in.
            ResourceImage = ImgObj;
            _resourceWidth = ResourceImage.Width;
            _resourceHeight = ResourceImage.Height;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
		public ImageClass()
        {
        }
        /// <summary>
        /// 取得等比例最大宽度值
        /// </summary>
        public int NewWidth
        {
            get
            {
                // Zero on a fresh instance. Each resize overload overwrites it, so it holds the
                // size used by the most recent call.
                return _newWidth;
            }
        }
        /// <summary>
        /// 取得等比例最大高度值
        /// </summary>
        public int NewHeight
        {
            get
            {
                return _newHeight;
            }
        }
        /// <summary>
        /// 取得原图宽度
        /// </summary>
        public int ResourceWidth
        {
            get
            {
                // Zero when the parameterless constructor was used.
                return _resourceWidth;
            }
        }
        /// <summary>
        /// 取得原图高度
        /// </summary>
        public int ResourceHeight
        {
            get
            {
                return _resourceHeight;
            }
        }
        /// <summary>
        /// 回调函数
        /// </summary>
        /// <returns></returns>
		public bool ThumbnailCallback()
        {
            // Passed as the GetThumbnailImageAbort delegate, which GetThumbnailImage requires.
            // Returning false means do not abort.
            return false;
        }
        /// <summary>
        /// 获取最大宽高
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="standard"></param>
		private void CalculateNewSize(int width, int height, string standard)
        {
            // Uses the live size of ResourceImage, so a RotateFlip done just before is taken into
            // account. A 90° turn makes an 800×600 image count as 600×800. When standard matches
            // neither of the two strings below, neither branch runs and _newWidth and _newHeight
            // keep their previous values, which are 0 on a fresh instance. A null standard throws
            // NullReferenceException at ToLower, and the calling overloads catch it.
            double ratio;
            // First branch: width is fixed and height follows. Example: 800×600 with width 200
            // gives ratio 0.25, so the size is 200×150.
            if (standard.ToLower() == BPLGdsM.g.AGHB35ruP7vGCVuVH("dwA="))
            {
                // The cast to double matters. As integers, 200 / 800 would be 0 and every height
                // would collapse to 0.
                ratio = (double)width / this.ResourceImage.Width;
                this._newWidth = width;
                // Math.Round defaults to banker's rounding: 2.5 becomes 2 and 3.5 becomes 4.
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * ratio);
            }
            // Second branch: height is fixed and width follows. Example: 800×600 with height 150
            // gives ratio 0.25, so the size is 200×150.
            if (standard.ToLower() == BPLGdsM.g.AGHB35ruP7vGCVuVH("aAA="))
            {
                ratio = (double)height / this.ResourceImage.Height;
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * ratio);
                this._newHeight = height;
            }
        }

        /// <summary>
        /// 返回等比例宽高
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Standard"></param>
        /// <returns></returns>
        public int[] WidthAndHeight(int Width, int Height, string Standard)
        {
            // Uses the same ratio logic as CalculateNewSize, but it reads the sizes recorded at
            // construction rather than ResourceImage itself. It writes no fields and disposes
            // nothing, so it can be called any number of times, even after ResourceImage has been
            // disposed. When Standard matches neither string, the result stays {0, 0}. A null
            // Standard throws, because nothing here catches it.
            int newWidth = 0;
            int newHeight = 0;
            if (Standard.ToLower() == BPLGdsM.g.AGHB35ruP7vGCVuVH("dwA="))
            {
                // Example: a 1024×768 source with Width 300 gives ratio 0.29296875 and height
                // round(225.0) = 225, so the result is {300, 225}.
                double ratio = (double)Width / this._resourceWidth;
                newWidth = Width;
                newHeight = (int)Math.Round(this._resourceHeight * ratio);
            }
            if (Standard.ToLower() == BPLGdsM.g.AGHB35ruP7vGCVuVH("aAA="))
            {
                double ratio = (double)Height / this._resourceHeight;
                newWidth = (int)Math.Round(this._resourceWidth * ratio);
                newHeight = Height;
            }
            // Index 0 holds the width and index 1 the height.
            return new int[]
            {
                newWidth,
                newHeight
            };
        }
        /// <summary>
        /// 按比例无损生成图片
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="Standard">基准（宽度优化或高度优化）</param>
        /// <returns>Image 对象</returns>
		public Image GetImage(int Width, int Height, string Standard)
        {
            // The size follows Standard, and the image is not rotated. On any failure the result
            // is null, whether from a null Standard, an invalid size or GetThumbnailImage itself.
            Image result;
            try
            {
                this.CalculateNewSize(Width, Height, Standard);
                Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(this.ThumbnailCallback);
                // GetThumbnailImage returns a new Image, so it stays valid after ResourceImage is
                // disposed below. The caller owns it and must dispose it.
                result = this.ResourceImage.GetThumbnailImage(this._newWidth, this._newHeight, callback, IntPtr.Zero);
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                // Runs on success too, so after this call the instance cannot produce another
                // image.
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片
        /// </summary>
        /// <param name="Percent">缩放百分比 小于1位缩小值 大于1为放大值</param>
        /// <returns>Image 对象</returns>
		public Image GetImage(double Percent)
        {
            Image result;
            try
            {
                // Percent is a factor, not a count of percent. An 800×600 source at 0.5 gives
                // 400×300 and at 1.5 gives 1200×900, while 50 would ask for 40000×30000.
                Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(this.ThumbnailCallback);
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * Percent);
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * Percent);
                result = this.ResourceImage.GetThumbnailImage(this._newWidth, this._newHeight, callback, IntPtr.Zero);
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，保存文件
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="Standard">基准（宽度优化或高度优化）</param>
        /// <param name="targetFilePath">要保存到的路径</param>
        /// <param name="ExtensionType">扩展名</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <returns></returns>
		public bool SaveImage(int Width, int Height, string Standard, string targetFilePath, ImageFormat ExtensionType,RotateFlipType rotateFlipType)
        {
            // Returns true only when the thumbnail was written. Any exception, including an
            // unwritable path, gives false.
            bool result;
            try
            {
                // Rotation happens before sizing. With Rotate90FlipNone, an 800×600 source becomes
                // 600×800, so fixing the width at 200 gives ratio 1/3 and height round(266.67) =
                // 267.
                this.ResourceImage.RotateFlip(rotateFlipType);
                this.CalculateNewSize(Width, Height, Standard);
                Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(this.ThumbnailCallback);
                Image thumbnail = this.ResourceImage.GetThumbnailImage(this._newWidth, this._newHeight, callback, IntPtr.Zero);
                // The encoding comes from ExtensionType, whatever extension targetFilePath
                // carries.
                thumbnail.Save(targetFilePath, ExtensionType);
                thumbnail.Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，保存文件
        /// </summary>
        /// <param name="Percent">缩放百分比 小于1位缩小值 大于1为放大值</param>
        /// <param name="targetFilePath">要保存到的路径</param>
        /// <param name="ExtensionType">扩展名</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <returns></returns>
		public bool SaveImage(double Percent, string targetFilePath, ImageFormat ExtensionType,RotateFlipType rotateFlipType)
        {
            // Works like the Width/Height overload, but the size is Percent times the rotated
            // dimensions. With Rotate90FlipNone and 0.5, an 800×600 source is saved at 300×400.
            bool result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(this.ThumbnailCallback);
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * Percent);
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * Percent);
                Image thumbnail = this.ResourceImage.GetThumbnailImage(this._newWidth, this._newHeight, callback, IntPtr.Zero);
                thumbnail.Save(targetFilePath, ExtensionType);
                thumbnail.Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，返回高清Image对象
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="Standard">基准（宽度优化或高度优化）</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns>返回高清Image对象</returns>
		public Bitmap GetImage_Graphics(int Width, int Height, string Standard,RotateFlipType rotateFlipType,bool IsTransparent)
        {
            // Draws the whole rotated source into a new Bitmap of the computed size with bicubic
            // interpolation, which usually gives better quality than GetThumbnailImage. Returns
            // null on any failure. On success the caller owns the Bitmap and must dispose it.
            Bitmap result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this.CalculateNewSize(Width, Height, Standard);
                // Throws ArgumentException when either computed dimension is 0, for example when
                // Standard matched neither string on a fresh instance. The catch then returns
                // null.
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The source rectangle covers the full image and the destination covers the full
                // new bitmap, so the picture is scaled to fill it exactly.
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                // MakeTransparent runs only on request. It changes the finished bitmap before it
                // is returned.
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                // Graphics is disposed before the bitmap is handed back, so all drawing has
                // finished by then.
                graphics.Dispose();
                result = bitmap;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按宽高无损生成图片，返回高清Image对象
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns>返回高清Image对象</returns>
        public Bitmap GetImage_Graphics(int Width, int Height, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Stretches the source to exactly Width×Height without keeping its aspect ratio. For
            // example, 800×600 into 100×100 compresses the width by 8 and the height by 6.
            Bitmap result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = Width;
                this._newHeight = Height;
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                graphics.Dispose();
                result = bitmap;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 图片裁剪
        /// </summary>
        /// <param name="x"> 图片左上角横坐标</param>
        /// <param name="y"> 图片左上角纵坐标</param>
        /// <param name="w"> 图片裁剪大小,图片宽度</param>
        /// <param name="h"> 图片裁剪大小,图片高度</param>
        /// <param name="IsDispose">是否销毁</param>
        /// <returns></returns>
        public Bitmap ImgCut(int x, int y, int w, int h, bool IsDispose)
        {

            // The new bitmap is w×h. The source is drawn 1:1 from (x, y) with the full source
            // size, and anything past the w×h bounds is clipped. With an 800×600 source and x=100,
            // y=50, w=200, h=100, the result holds source pixels (100,50) through (299,149).
            // Unlike the resize overloads, this one catches nothing, so exceptions reach the
            // caller.
            Bitmap img = new Bitmap(w, h); //按裁剪框生成图片
            Graphics gg = Graphics.FromImage(img);
            gg.InterpolationMode = InterpolationMode.HighQualityBicubic; //设置高质量插值法
            gg.DrawImage(ResourceImage, new Rectangle(0, 0, ResourceImage.Width, ResourceImage.Height), x, y, ResourceImage.Width, ResourceImage.Height, GraphicsUnit.Pixel);
            gg.Dispose();
            // Passing false keeps ResourceImage alive, so several regions can be cut from one
            // instance before it is finally disposed.
            if (IsDispose)
            {
                ResourceImage.Dispose();
            }
            return img;
        }
        /// <summary>
        /// 按比例无损生成图片，返回高清Image对象
        /// </summary>
        /// <param name="Percent">缩放百分比 小于1位缩小值 大于1为放大值</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns>返回高清Image对象</returns>
        public Bitmap GetImage_Graphics(double Percent, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Scales the rotated source by Percent with bicubic drawing and returns a new Bitmap
            // the caller must dispose, or null on failure. A Percent small enough to round a
            // dimension to 0 makes the Bitmap constructor throw, so the method returns null. For
            // example, 0.0005 on an 800×600 source gives 0×0.
            Bitmap result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * Percent);
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * Percent);
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                graphics.Dispose();
                result = bitmap;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，返回高清 MemoryStream对象
        /// </summary>
        /// <param name="Percent">缩放百分比 小于1位缩小值 大于1为放大值</param>
        /// <param name="ExtensionType">扩展名</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns></returns>
        public MemoryStream GetImage_Graphics(double Percent, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {

            // After Save, the stream's Position sits at the end of the written data. A reader must
            // set Position to 0 or use ToArray.
            MemoryStream memstream = new MemoryStream();
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * Percent);
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * Percent);
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(memstream, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                // Returning from inside try still runs the finally block, so ResourceImage is
                // disposed before the caller receives the stream.
                return memstream;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
        }
        /// <summary>
        /// 按比例无损生成图片，返回高清 MemoryStream对象
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="Standard">基准（宽度优化或高度优化）</param>
        /// <param name="ExtensionType">扩展名</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns></returns>
        public MemoryStream GetImage_Graphics(int Width, int Height, string Standard, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Same as the Percent stream overload, except the size comes from CalculateNewSize.
            // The result is a MemoryStream holding the encoded image, or null on failure.
            MemoryStream result;
            MemoryStream memstream = new MemoryStream();
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this.CalculateNewSize(Width, Height, Standard);
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(memstream, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                result = memstream;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，返回高清 MemoryStream对象
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="ExtensionType">扩展名</param>
        /// <param name="rotateFlipType">旋转方向</param>
        /// <param name="IsTransparent">是否透明背景</param>
        /// <returns></returns>
        public MemoryStream GetImage_Graphics(int Width, int Height, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Encodes the rotated source stretched to exactly Width×Height, without keeping its
            // aspect ratio, in ExtensionType format into a MemoryStream. Returns null on failure.
            MemoryStream result;
            MemoryStream memstream = new MemoryStream();
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = Width;
                this._newHeight = Height;
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(memstream, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                result = memstream;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，保存文件
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="Standard">基准（宽度优化或高度优化）</param>
        /// <param name="targetFilePath"></param>
        /// <param name="ExtensionType"></param>
        /// <param name="rotateFlipType"></param>
        /// <param name="IsTransparent"></param>
        /// <returns></returns>
        public bool SaveImage_Graphics(int Width, int Height, string Standard, string targetFilePath, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Saves a bicubic-scaled copy whose size comes from Standard. Returns true once the
            // file is written and false on any exception.
            bool result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this.CalculateNewSize(Width, Height, Standard);
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(targetFilePath, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，保存文件
        /// </summary>
        /// <param name="Width">模板宽度</param>
        /// <param name="Height">模板高度</param>
        /// <param name="targetFilePath"></param>
        /// <param name="ExtensionType"></param>
        /// <param name="rotateFlipType"></param>
        /// <param name="IsTransparent"></param>
        /// <returns></returns>
        public bool SaveImage_Graphics(int Width, int Height, string targetFilePath, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Saves the rotated source stretched to exactly Width×Height, without keeping its
            // aspect ratio. Returns true on success and false on any exception.
            bool result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = Width;
                this._newHeight = Height;
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(targetFilePath, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 按比例无损生成图片，保存文件
        /// </summary>
        /// <param name="Percent">缩放百分比 小于1位缩小值 大于1为放大值</param>
        /// <param name="targetFilePath"></param>
        /// <param name="ExtensionType"></param>
        /// <param name="rotateFlipType"></param>
        /// <param name="IsTransparent"></param>
        /// <returns></returns>
        public bool SaveImage_Graphics(double Percent, string targetFilePath, ImageFormat ExtensionType, RotateFlipType rotateFlipType, bool IsTransparent)
        {
            // Saves a bicubic copy scaled by Percent from the rotated dimensions. Returns true on
            // success and false on any exception.
            bool result;
            try
            {
                this.ResourceImage.RotateFlip(rotateFlipType);
                this._newWidth = (int)Math.Round(this.ResourceImage.Width * Percent);
                this._newHeight = (int)Math.Round(this.ResourceImage.Height * Percent);
                Bitmap bitmap = new Bitmap(this._newWidth, this._newHeight);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(this.ResourceImage, new Rectangle(0, 0, this._newWidth, this._newHeight), 0, 0, this.ResourceImage.Width, this.ResourceImage.Height, GraphicsUnit.Pixel);
                if (IsTransparent)
                {
                    bitmap.MakeTransparent(Color.Transparent);
                }
                bitmap.Save(targetFilePath, ExtensionType);
                bitmap.Dispose();
                graphics.Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                ResourceImage.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 将下层位图和上层位图合并
        /// </summary>
        /// <param name="bitmapDown">下层</param>
        /// <param name="bitmapUp">上层</param>
        /// <returns>合并的位图</returns>
		public static Bitmap AddBitmap(Bitmap bitmapDown, Bitmap bitmapUp, int X, int Y)
        {
            // Called without an argument, MakeTransparent treats the color of the bitmap's
            // bottom-left pixel as the background. Both input bitmaps are changed in place.
            bitmapDown.MakeTransparent();
            bitmapUp.MakeTransparent();
            Graphics graphics = Graphics.FromImage(bitmapDown);
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // X and Y are offsets into bitmapUp, not positions on bitmapDown. With X=10 and Y=5,
            // pixel (10,5) of bitmapUp lands at (0,0) of bitmapDown, at 1:1 scale over
            // bitmapDown's full size.
            graphics.DrawImage(bitmapUp, new Rectangle(0, 0, bitmapDown.Size.Width, bitmapDown.Size.Height), X, Y, bitmapDown.Size.Width, bitmapDown.Size.Height, GraphicsUnit.Pixel);
            graphics.Dispose();
            // The same object that was passed in is returned, now with bitmapUp drawn over it.
            return bitmapDown;
        }
        /// <summary>
        /// 对比字符串是否相同
        /// </summary>
        /// <param name="firstImage"></param>
        /// <param name="secondImage"></param>
        /// <returns></returns>
        public static bool ImageCompareString(Bitmap firstImage, Bitmap secondImage)
        {
            // 比较两个图片是否一样
            MemoryStream ms = new MemoryStream();

            // Both bitmaps are compared as PNG-encoded Base64 text, not pixel by pixel. Equal
            // pixels stored in different pixel formats can therefore encode differently and
            // compare unequal.
            firstImage.Save(ms, ImageFormat.Png);
            string str1 = Convert.ToBase64String(ms.ToArray());
            ms.Position = 0;
            secondImage.Save(ms, ImageFormat.Png);
            string str2 = Convert.ToBase64String(ms.ToArray());

            ms.Dispose();
            if (str1.Equals(str2))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 对比字符串是否相同
        /// </summary>
        /// <param name="firstImage"></param>
        /// <param name="secondImage"></param>
        /// <returns></returns>
        public static bool ImageCompareString(string firstImage, Bitmap secondImage)
        {
            // 比较两个图片是否一样
            MemoryStream ms = new MemoryStream();

            // firstImage must be a Base64 PNG string in the form ImgToStr produces, for the
            // comparison to mean anything. A null firstImage throws NullReferenceException at
            // Equals.
            ms.Position = 0;
            secondImage.Save(ms, ImageFormat.Png);
            string str2 = Convert.ToBase64String(ms.ToArray());
            ms.Dispose();
            if (firstImage.Equals(str2))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 图片转字符串
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string ImgToStr(Image img)
        {
            // Produces Base64 text of a PNG encoding. That text is what the string overload of
            // ImageCompareString expects as its first argument.
            MemoryStream ms = new MemoryStream();
            ms.Position = 0;
            img.Save(ms, ImageFormat.Png);
            string str2 = Convert.ToBase64String(ms.ToArray());
            ms.Dispose();
            return str2;
        }

        /// <summary>
        /// 比较两位图的内存值(速度较快)
        /// </summary>
        /// <param name="bitmap1"></param>
        /// <param name="bitmap2"></param>
        /// <returns></returns>
        public static int BitmapCompare3(Bitmap bitmap1, Bitmap bitmap2)
        {
            // Returns 0 when all compared bytes match and -1 when either bitmap is null. When
            // sizes differ it returns the width difference, or the height difference if only the
            // heights differ, before any pixels are read. Example: 800×600 against 640×600 gives
            // 160.
            int returnValue = 0;

            if (bitmap1 == null || bitmap2 == null) return -1;

            if (bitmap1.Width != bitmap2.Width || bitmap1.Height != bitmap2.Height)
            {
                if (bitmap1.Width != bitmap2.Width)
                {
                    returnValue = bitmap1.Width - bitmap2.Width;
                }
                else if (bitmap1.Height != bitmap2.Height)
                {
                    returnValue = bitmap1.Height - bitmap2.Height;
                }

                return returnValue;
            }

            Rectangle rect = new Rectangle(0, 0, bitmap1.Width, bitmap1.Height);

            BitmapData bitmapData1 = bitmap1.LockBits(rect, ImageLockMode.ReadOnly, bitmap1.PixelFormat);
            // bitmap2 is locked in bitmap1's pixel format, and GDI+ converts it if needed, so both
            // buffers share one layout and stride.
            BitmapData bitmapData2 = bitmap2.LockBits(rect, ImageLockMode.ReadOnly, bitmap1.PixelFormat);

            IntPtr ptr1 = bitmapData1.Scan0;
            IntPtr ptr2 = bitmapData2.Scan0;

            // The scan covers Stride × Height bytes, so row padding is compared along with the
            // pixels. A 24bpp row 3 pixels wide holds 9 bytes of data but has a stride of 12. The
            // result is bitmap1's first differing byte minus bitmap2's.
            for (int i = 0; i < bitmapData1.Stride * bitmap1.Height; i++)
            {
                // Marshal.ReadByte makes one interop read per byte, which is why this is slower
                // than the bulk copy in BitmapCompare2.
                byte data1 = Marshal.ReadByte(ptr1, i);
                byte data2 = Marshal.ReadByte(ptr2, i);

                if (data1 != data2)
                {
                    returnValue = data1 - data2;
                    break;
                }
            }

            // Both locks must be released before the bitmaps can be used again.
            bitmap1.UnlockBits(bitmapData1);
            bitmap2.UnlockBits(bitmapData2);

            return returnValue;
        }
        /// <summary>
        /// 比较内存相差数量
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        public static int MemoryCompare(byte[] b1, byte[] b2)
        {
            // Compares b1.Length bytes, so b2 must be at least that long. The result is memcmp's
            // signed value, not a count of differing bytes.
            return memcmp(b1, b2, new IntPtr(b1.Length));
        }

        /// <summary>
        /// 比较两位图的内存值(速度慢)
        /// </summary>
        /// <param name="bitmap1"></param>
        /// <param name="bitmap2"></param>
        /// <returns></returns>
        public static int BitmapCompare(Bitmap bitmap1, Bitmap bitmap2)
        {
            // Reads every pixel through GetPixel, which is slow for large images. Null and size
            // checks work as in BitmapCompare3.
            int returnValue = 0;

            if (bitmap1 == null || bitmap2 == null) return -1;

            if (bitmap1.Width != bitmap2.Width || bitmap1.Height != bitmap2.Height)
            {
                if (bitmap1.Width != bitmap2.Width)
                {
                    returnValue = bitmap1.Width - bitmap2.Width;
                }
                else if (bitmap1.Height != bitmap2.Height)
                {
                    returnValue = bitmap1.Height - bitmap2.Height;
                }

                return returnValue;
            }

            // The outer loop runs over columns, so the first mismatch is found column by column,
            // top to bottom within each column.
            for (int w = 0; w < bitmap1.Width; w++)
            {
                for (int h = 0; h < bitmap1.Height; h++)
                {
                    var p1 = bitmap1.GetPixel(w, h);
                    var p2 = bitmap2.GetPixel(w, h);

                    if (p1 != p2)
                    {
                        // The result is the difference of the two 32-bit ARGB values at the first
                        // differing pixel. For example, opaque black minus opaque ARGB 0,0,1 gives
                        // -1.
                        returnValue = p1.ToArgb() - p2.ToArgb();
                        break;
                    }
                }

                // The inner break leaves only the row loop. This check stops the column loop as
                // well.
                if (returnValue != 0) break;
            }

            return returnValue;
        }

        /// <summary>
        /// 比较两位图的内存值(速度较快)
        /// </summary>
        /// <param name="bitmap1"></param>
        /// <param name="bitmap2"></param>
        /// <returns></returns>
        public static int BitmapCompare2(Bitmap bitmap1, Bitmap bitmap2)
        {
            // Same null and size rules as BitmapCompare3. It copies each locked buffer into a
            // managed array and compares them in a single memcmp call.
            int returnValue = 0;

            if (bitmap1 == null || bitmap2 == null) return -1;

            if (bitmap1.Width != bitmap2.Width || bitmap1.Height != bitmap2.Height)
            {
                if (bitmap1.Width != bitmap2.Width)
                {
                    returnValue = bitmap1.Width - bitmap2.Width;
                }
                else if (bitmap1.Height != bitmap2.Height)
                {
                    returnValue = bitmap1.Height - bitmap2.Height;
                }

                return returnValue;
            }

            Rectangle rect = new Rectangle(0, 0, bitmap1.Width, bitmap1.Height);

            var bitmapData1 = bitmap1.LockBits(rect, ImageLockMode.ReadOnly, bitmap1.PixelFormat);
            var bitmapData2 = bitmap2.LockBits(rect, ImageLockMode.ReadOnly, bitmap1.PixelFormat);

            // Covers the same byte range as BitmapCompare3, row padding included. The whole buffer
            // is copied and passed to memcmp, so the result follows memcmp's sign rule rather than
            // being a byte difference. bitmap2 is read in bitmap1's pixel format, so both buffers
            // have that length.
            int len = bitmapData1.Stride * bitmap1.Height;

            byte[] b1bytes = new byte[len];
            byte[] b2bytes = new byte[len];

            // Marshal.Copy moves the whole locked buffer in one call, instead of reading byte by
            // byte through interop.
            Marshal.Copy(bitmapData1.Scan0, b1bytes, 0, len);
            Marshal.Copy(bitmapData2.Scan0, b2bytes, 0, len);

            returnValue = MemoryCompare(b1bytes, b2bytes);

            // The locks are released only after memcmp has run on the copies.
            bitmap1.UnlockBits(bitmapData1);
            bitmap2.UnlockBits(bitmapData2);

            return returnValue;
        }

        /// <summary>
        /// 高清截图
        /// </summary>
        /// <param name="intPtr"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static Bitmap CutImageWithDll(IntPtr intPtr, int x, int y, int width, int height)
        {
            // intPtr is a window handle. Pixels are copied from that window's device context at
            // (x, y) into a new width×height bitmap, which the caller owns.
            Bitmap bitmap = new Bitmap(width, height);

            using (var g1 = Graphics.FromImage(bitmap))
            {
                var g2 = Graphics.FromHwnd(intPtr);
                var sourceDC = g2.GetHdc();
                // While an HDC is held, its Graphics cannot be drawn on. Each must be released
                // with ReleaseHdc before the Graphics is disposed.
                var destDC = g1.GetHdc();

                // BitBlt takes the destination first: destDC (the bitmap's device context)
                // receives the pixels and sourceDC (the window's) supplies them. The window area
                // starting at (x, y) lands at (0, 0) of the bitmap.
                BitBlt(destDC, 0, 0, width, height, sourceDC, x, y, (int)(CopyPixelOperation.SourceCopy | CopyPixelOperation.CaptureBlt));

                // Both HDCs are released here. g1 is disposed by the using block, so only g2 needs
                // an explicit Dispose.
                g1.ReleaseHdc();
                g2.ReleaseHdc();
                g2.Dispose();
            }

            return bitmap;
        }

        /// <summary>
        /// 截图(速度慢,不能再最上层呈现)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static Bitmap CutImageWithoutDll(int x, int y, int width, int height)
        {
            // x and y are screen coordinates, not coordinates relative to a window as in
            // CutImageWithDll. The screen area at (x, y) is copied to (0, 0) of a new width×height
            // bitmap, which the caller owns.
            Bitmap img = new Bitmap(width, height);

            using (var g = Graphics.FromImage(img))
            {
                g.CopyFromScreen(x, y, 0, 0, new Size(width, height), CopyPixelOperation.SourceCopy);
            }

            return img;
        }
    }

}
