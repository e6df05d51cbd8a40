// Stand-in for the maker's ObsaDex.DPI library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObsaDex.DPI
{
    /// <summary>
    /// Switches the calling thread's DPI awareness and switches it back, in stack order.
    /// </summary>
    public class DPIContext
    {
        // DPI_AWARENESS_CONTEXT_UNAWARE_GDISCALED: the system scales GDI drawing to the DPI.
        private static readonly IntPtr GdiScaledContext = new IntPtr(-5);

        private readonly Stack<IntPtr> m_previousContexts = new Stack<IntPtr>();

        [DllImport("user32.dll")]
        private static extern IntPtr SetThreadDpiAwarenessContext(IntPtr dpiContext);

        public void PushGDIScaledContext()
        {
            m_previousContexts.Push(SetThreadDpiAwarenessContext(GdiScaledContext));
        }

        public void PopContext()
        {
            SetThreadDpiAwarenessContext(m_previousContexts.Pop());
        }
    }
}
