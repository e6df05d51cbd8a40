using System;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The host's main window as .NET code sees it: the handle to own dialogs and its state.
    /// </summary>
    public interface IParentWindowWrapper
    {
        event EventHandler<WindowClosingEventArgs> WindowClosing;
        event EventHandler WindowBeforeClosing;

        IntPtr Handle { get; }
        bool IsMaximized { get; }
        bool IsVisible { get; }

        bool IsWindowForegroundedAndVisible();
    }
}
