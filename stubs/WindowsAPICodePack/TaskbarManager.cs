// Stand-in for the API code pack's taskbar library: only the members this project calls.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Values are the shell's own taskbar progress flags.
    /// </summary>
    public enum TaskbarProgressBarState
    {
        NoProgress = 0,
        Indeterminate = 0x1,
        Normal = 0x2
    }

    /// <summary>
    /// Shows progress on the taskbar button of the program's main window, through the shell's
    /// taskbar list.
    /// </summary>
    public class TaskbarManager
    {
        private static TaskbarManager s_instance;

        private readonly ITaskbarList3 m_taskbarList;

        private TaskbarManager()
        {
            m_taskbarList = (ITaskbarList3)new TaskbarList();
            m_taskbarList.HrInit();
        }

        public static TaskbarManager Instance => s_instance ?? (s_instance = new TaskbarManager());

        /// <summary>
        /// Taskbar progress exists from OS version 6.1 on.
        /// </summary>
        public static bool IsPlatformSupported =>
            Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

        private static IntPtr MainWindowHandle => Process.GetCurrentProcess().MainWindowHandle;

        public void SetProgressState(TaskbarProgressBarState state)
        {
            m_taskbarList.SetProgressState(MainWindowHandle, state);
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            m_taskbarList.SetProgressValue(MainWindowHandle, (ulong)currentValue, (ulong)maximumValue);
        }

        // The shell's ITaskbarList3, declared up to the last method used, in vtable order.
        [ComImport]
        [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITaskbarList3
        {
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fullscreen);
            void SetProgressValue(IntPtr hwnd, ulong completed, ulong total);
            void SetProgressState(IntPtr hwnd, TaskbarProgressBarState state);
        }

        [ComImport]
        [Guid("56fdf344-fd6d-11d0-958a-006097c9a090")]
        [ClassInterface(ClassInterfaceType.None)]
        private class TaskbarList
        {
        }
    }
}
