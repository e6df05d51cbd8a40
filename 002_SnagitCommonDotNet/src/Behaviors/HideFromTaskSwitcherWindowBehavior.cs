using System.Windows;
using System.Windows.Interactivity;
using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior that updates attributes to cause <see cref="Window"/> to NOT appear in the Windows Task Switcher
  /// (alt tab window) or the taskbar if <see cref="Window.ShowInTaskbar"/> is set to true
  /// </summary>
  public class HideFromTaskSwitcherWindowBehavior : Behavior<Window>
  {
    protected override void OnAttached()
    {
      AssociatedObject.Loaded += OnWindowLoaded;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= OnWindowLoaded;
    }

    /// <summary>
    /// Handler for the window's loaded event. Sets the tool window attribute to true 
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
      ExtendedWindowStylesHelper.SetToolWindow(AssociatedObject, true);
    }
  }
}
