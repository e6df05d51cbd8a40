using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities
{
    public static class UtilityMethods
    {
        /// <summary>
        /// Runs the action on the application's UI thread: at once when already there or when there
        /// is no application, else queued, and with wait the caller blocks until it has run.
        /// </summary>
        public static void CallOnUIThread( Action action, bool wait = false )
        {
            var dispatcher = Application.Current?.Dispatcher;
            if( dispatcher == null || dispatcher.CheckAccess() )
            {
                action();
            }
            else if( wait )
            {
                dispatcher.Invoke( action );
            }
            else
            {
                dispatcher.BeginInvoke( action );
            }
        }

        public static (double DpiX, double DpiY) GetDpiOfVisual( Visual visual )
        {
            var dpi = VisualTreeHelper.GetDpi( visual );
            return ( dpi.PixelsPerInchX, dpi.PixelsPerInchY );
        }

        /// <summary>
        /// Renders the element at the given resolution, so the bitmap is as sharp as the screen it
        /// is shown on.
        /// </summary>
        public static BitmapSource RenderVisualAsBitmap( FrameworkElement element, double dpiX, double dpiY )
        {
            var bitmap = new RenderTargetBitmap( (int)Math.Ceiling( element.ActualWidth * dpiX / 96 ),
                (int)Math.Ceiling( element.ActualHeight * dpiY / 96 ), dpiX, dpiY, PixelFormats.Pbgra32 );
            bitmap.Render( element );
            return bitmap;
        }
    }
}
