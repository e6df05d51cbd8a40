// Stand-in for the maker's ObsaDex.Win32 library: only the members this project calls.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
    public static class GDI32
    {
        public enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, DeviceCap nIndex);
    }
}
