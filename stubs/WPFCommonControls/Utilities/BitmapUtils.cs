// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WPFCommonControls.Utilities
{
    public static class BitmapUtils
    {
        /// <summary>
        /// A copy of the GDI bitmap behind the handle; the handle stays the caller's to delete.
        /// </summary>
        public static Bitmap ConvertHBitmamToBitmap(IntPtr hBitmap)
        {
            return Image.FromHbitmap(hBitmap);
        }

        /// <summary>
        /// A copy of the bitmap at the given size or, keeping its aspect ratio, at the largest
        /// size that fits in it.
        /// </summary>
        public static Bitmap ResizeBitmap(Bitmap source, double width, double height, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                double scale = Math.Min(width / source.Width, height / source.Height);
                width = source.Width * scale;
                height = source.Height * scale;
            }

            var resized = new Bitmap(Math.Max(1, (int)Math.Round(width)), Math.Max(1, (int)Math.Round(height)));
            using (var graphics = Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(source, 0, 0, resized.Width, resized.Height);
            }
            return resized;
        }
    }
}
