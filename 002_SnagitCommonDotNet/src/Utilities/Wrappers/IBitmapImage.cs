/*
 * Declares the BitmapImage members the program uses, so callers depend on this interface rather
 * than on BitmapImage directly.
 */
using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IBitmapImage
    {
        /// <summary>
        /// Exposes the underlying WPF image once initialization is finished.
        /// </summary>
        BitmapImage Image { get; }
        Uri UriSource { get; set; }
        /// <summary>
        /// BeginInit and EndInit bracket setting UriSource, following the ISupportInitialize
        /// pattern of BitmapImage.
        /// </summary>
        void BeginInit();
        void EndInit();
    }
}
