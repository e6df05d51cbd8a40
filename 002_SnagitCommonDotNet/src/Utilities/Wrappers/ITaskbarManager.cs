/*
 * Exposes the Windows API Code Pack TaskbarManager calls the program uses for taskbar progress.
 */
using Microsoft.WindowsAPICodePack.Taskbar;
using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface ITaskbarManager
    {
        Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager GetInstance();
        bool GetIsPlatformSupported();
        void SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState state);
        /// <summary>
        /// Progress is given as a current and maximum pair; for example, 25 and 100 fill a quarter
        /// of the bar.
        /// </summary>
        void SetProgressValue(Int32 currentValue, Int32 maximumValue);
    }
}
