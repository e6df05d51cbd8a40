using System.Windows;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior that gives focus to the associated element once it has been loaded
  /// </summary>
  public class FocusOnLoadedBehavior : Behavior<FrameworkElement>
  {
    protected override void OnAttached()
    {
      AssociatedObject.Loaded += OnLoaded;
      base.OnAttached();
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= OnLoaded;
      base.OnDetaching();
    }

    /// <summary>
    /// Handler for the element's loaded event. Focuses the element
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      AssociatedObject.Focus();
    }
  }
}
