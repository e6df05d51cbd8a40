using System;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Called by the native host to report its main window's handle and state changes.
    /// </summary>
    public interface IParentWindowWrapperInterop
    {
        void SetRootHandle( IntPtr handle );
        void NotifyWindowActivated( bool activated );
        void NotifyPositionChanged( bool isMaximized );
        void NotifyWindowHidden();
        void NotifyBeforeWindowClosing();
        void NotifyWindowClosing( bool runningInBackground );
        void NotifyMouseLButtonDown();
        void UpdateDpi();
    }
}
