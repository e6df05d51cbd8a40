// Stand-in for the maker's ObsaDex.Win32 library: only the members this project calls.
using System;
using System.Windows;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Converts between points (device-independent units of 1/96 inch) and screen pixels at
    /// the screen's DPI.
    /// </summary>
    public static class ScaleUI
    {
        private const double BaseDpi = 96.0;

        public static double ConvertPointToPixelX(double points)
        {
            return points * GetScreenDpi(GDI32.DeviceCap.LOGPIXELSX) / BaseDpi;
        }

        public static double ConvertPointToPixelY(double points)
        {
            return points * GetScreenDpi(GDI32.DeviceCap.LOGPIXELSY) / BaseDpi;
        }

        public static void ConvertPixelsToPoints(ref Point point)
        {
            point.X = point.X * BaseDpi / GetScreenDpi(GDI32.DeviceCap.LOGPIXELSX);
            point.Y = point.Y * BaseDpi / GetScreenDpi(GDI32.DeviceCap.LOGPIXELSY);
        }

        private static int GetScreenDpi(GDI32.DeviceCap axis)
        {
            IntPtr screenDC = User32.GetDC(IntPtr.Zero);
            try
            {
                return GDI32.GetDeviceCaps(screenDC, axis);
            }
            finally
            {
                User32.ReleaseDC(IntPtr.Zero, screenDC);
            }
        }
    }
}
