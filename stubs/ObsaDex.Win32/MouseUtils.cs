// Stand-in for the maker's ObsaDex.Win32 library: only the members this project calls.
using System.Runtime.InteropServices;
using System.Windows;

namespace ObsaDex.Win32
{
    public static class MouseUtils
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT lpPoint);

        /// <summary>
        /// The mouse position in screen pixels.
        /// </summary>
        public static Point GetMousePosition()
        {
            GetCursorPos(out POINT position);
            return new Point(position.X, position.Y);
        }
    }
}
