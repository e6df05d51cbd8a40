// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.Utilities
{
    public static class ExtendedWindowStylesHelper
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x00000080;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Sets or clears the tool window style, which keeps a window out of the task switcher.
        /// The window needs its handle by then.
        /// </summary>
        public static void SetToolWindow(Window window, bool isToolWindow)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            int style = GetWindowLong(hwnd, GWL_EXSTYLE);
            style = isToolWindow ? style | WS_EX_TOOLWINDOW : style & ~WS_EX_TOOLWINDOW;
            SetWindowLong(hwnd, GWL_EXSTYLE, style);
        }
    }
}
