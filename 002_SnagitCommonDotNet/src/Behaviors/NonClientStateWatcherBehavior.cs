using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior that manages IsActive bindings on Controls inside of a borderless window to match
  /// the IsActive state of a <see cref="Window"/> object
  /// </summary>
  public class NonClientStateWatcherBehavior : Behavior<Window>
  {
    /// <summary>
    /// WM_NCACTIVATE; wParam carries the new active state of the non-client area.
    /// </summary>
    private const int WmNcActivate = 0x0086;

    private HwndSource _hookedSource;

    /// <summary>
    /// DP that corresponds to a bool - true if the borderless window is active and not minimized, otherwise false
    /// </summary>
    public static readonly DependencyProperty IsActiveProperty = DependencyProperty.RegisterAttached(
      "IsActive", typeof(bool), typeof(NonClientStateWatcherBehavior), new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Returns a flag that tracks if the borderless window that this behavior is attached to is in an
    /// active or in active state depending on if it is minimized or not
    /// </summary>
    /// <param name="d"><see cref="DependencyObject"/> that the IsActive property is attached to</param>
    /// <returns></returns>
    public static bool GetIsActive(DependencyObject d)
    {
      return (bool)d.GetValue(IsActiveProperty);
    }

    /// <summary>
    /// Sets a flag that represents the borderless windows active state depending on its minimized state
    /// </summary>
    /// <param name="d"><see cref="DependencyObject"/> that the IsActive property is attached to</param>
    /// <param name="value">The value for the flag that determines if it is active or not (false if minimized)</param>
    public static void SetIsActive(DependencyObject d, bool value)
    {
      d.SetValue(IsActiveProperty, value);
    }

    protected override void OnAttached()
    {
      AssociatedObject.Loaded += OnWindowLoaded;
      AssociatedObject.StateChanged += OnWindowStateChanged;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= OnWindowLoaded;
      AssociatedObject.StateChanged -= OnWindowStateChanged;
      _hookedSource?.RemoveHook(WndProc);
      _hookedSource = null;
    }

    /// <summary>
    /// Handler for the loaded event of the window to add a hook for the active event
    /// to determine if the window got activated or deactivated.
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
      // The handle exists only once the window is loaded, so the hook cannot be added in
      // OnAttached.
      var source = HwndSource.FromHwnd(new WindowInteropHelper(AssociatedObject).Handle);
      source?.AddHook(WndProc);
      _hookedSource = source;
    }

    /// <summary>
    /// Handler for the window state changed event. Determines if the
    /// window was minimized and sets the <see cref="IsActiveProperty"/>
    /// to false if that is the case (done to prevent the restore button from showing in the title bar)
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnWindowStateChanged(object sender, EventArgs e)
    {
      // Minimizing forces the value to false; restoring sets it to true even if no WM_NCACTIVATE
      // follows.
      AssociatedObject.SetValue(IsActiveProperty, AssociatedObject.WindowState != WindowState.Minimized);
    }

    /// <summary>
    /// Callback to be called when the window receives a message, used to track non-client activation changes
    /// </summary>
    /// <param name="hwnd">The target window handle</param>
    /// <param name="msg">Message identifier</param>
    /// <param name="wParam">1 if the non-client area is drawn as active</param>
    /// <param name="lParam">Additional message information</param>
    /// <param name="handled">Whether the message has been handled</param>
    /// <returns></returns>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      switch (msg)
      {
        case WmNcActivate:
          // 1 means the window is drawn as active; any other value is treated as inactive.
          AssociatedObject.SetValue(IsActiveProperty, wParam.ToInt32() == 1);
          // handled stays false, so WPF still does its default activation handling.
          break;
      }

      // Messages are only observed here, never consumed.
      return IntPtr.Zero;
    }
  }
}
