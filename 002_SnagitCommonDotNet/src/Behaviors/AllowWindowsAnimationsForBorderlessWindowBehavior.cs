using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Allows animations when minimize/maximize/restore happens for borderless windows (prevents the issue of the window instantly appears and disappears when minmizing/restoring it)
  /// </summary>
  public class AllowWindowsAnimationsForBorderlessWindowBehavior : Behavior<Window>
  {
    private const int GwlStyle = -16;
    private const int WsCaption = 0x00C00000;
    private const int WmNcCalcSize = 0x0083;
    private const int WmNcHitTest = 0x0084;

    protected override void OnAttached()
    {
      AssociatedObject.Loaded += OnLoaded;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= OnLoaded;
    }

    /// <summary>
    /// Handler for window loading event (gets called after when the HWND for the window is generated)
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Enable Animations for a borderless window (without setting this, we get a flicker when the associated object window is being minimized/restored)
      var hwnd = new WindowInteropHelper(AssociatedObject).Handle;
      // Adding WS_CAPTION makes Windows treat the borderless window as captioned and play the
      // minimize and restore animations.
      var value = NativeMethods.GetWindowLong(hwnd, GwlStyle);
      NativeMethods.SetWindowLong(hwnd, GwlStyle, value | WsCaption);

      // Keep the added caption from changing the non-client area of the window
      var source = HwndSource.FromHwnd(hwnd);
      // FromHwnd can return null, in which case no hook is added and the caption area stays
      // visible.
      source?.AddHook(WndProc);
    }

    /// <summary>
    /// Handles the window messages so the whole window stays client area despite the added caption style
    /// </summary>
    /// <param name="hwnd">Target window handle</param>
    /// <param name="msg">Message identifier</param>
    /// <param name="wParam">Additional Message Information</param>
    /// <param name="lParam">Additional Message Information</param>
    /// <param name="handled">Set to true when the message has been handled</param>
    /// <returns>The result of the message processing</returns>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      switch (msg)
      {
        case WmNcCalcSize:
          // Handling WM_NCCALCSIZE and returning 0 keeps the whole window rectangle as client
          // area, so the caption is never drawn.
          handled = true;
          break;
        case WmNcHitTest:
          handled = true;
          // Returning 1 (HTCLIENT) treats every point as client area, so the added caption never
          // turns any region into a title bar.
          return new IntPtr(1);
      }

      return IntPtr.Zero;
    }
  }
}
