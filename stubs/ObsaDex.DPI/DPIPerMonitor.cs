// Stand-in for the maker's ObsaDex.DPI library: only the members this project calls.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.DPI
{
    public static class DPIPerMonitor
    {
        [DllImport("user32.dll", EntryPoint = "GetDpiForWindow")]
        private static extern uint NativeGetDpiForWindow(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "GetDpiForSystem")]
        private static extern uint NativeGetDpiForSystem();

        /// <summary>
        /// The DPI of the monitor the window is on; 0 for a handle that is not a window.
        /// </summary>
        public static int GetDpiForWindow(IntPtr hwnd)
        {
            return (int)NativeGetDpiForWindow(hwnd);
        }

        /// <summary>
        /// The DPI of the screen as the system reports it to DPI-aware programs.
        /// </summary>
        public static int GetDpiForScreen()
        {
            return (int)NativeGetDpiForSystem();
        }
    }
}
