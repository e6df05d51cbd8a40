using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior for a <see cref="Popup"/> that can position itself in-place or relative to its parent,
  /// while maintaining arrangement AND horizontal offset values.
  ///
  /// Should be attached to a <see cref="ToggleButton"/> when presenting the popup placed above the toggle button
  /// </summary>
  public class PositionPopupBehavior : Behavior<FrameworkElement>
  {
    /// <summary>
    /// DP that contains the popup being targeted for position
    /// </summary>
    public static readonly DependencyProperty PopupProperty = DependencyProperty.Register(
      nameof(Popup),
      typeof(Popup),
      typeof(PositionPopupBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// The popup being targeted for position adjustments
    /// </summary>
    public Popup Popup
    {
      get => (Popup)GetValue(PopupProperty);
      set => SetValue(PopupProperty, value);
    }

    protected override void OnAttached()
    {
      // AddHandler on the Click routed event also catches clicks from buttons nested inside the
      // associated element.
      AssociatedObject.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnPopupSourcePreviewClick));
    }

    /// <summary>
    /// Handler for the button click to report a 'click' event for the target popup from this event
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnPopupSourcePreviewClick(object sender, RoutedEventArgs e)
    {
      if (Popup == null)
      {
        return;
      }

      // Set the Popup's target to be the ToggleButton that was clicked.
      Popup.PlacementTarget = AssociatedObject;

      // A closed popup is positioned when it opens; an open popup does not move when only its
      // PlacementTarget changes.
      if (Popup.IsOpen)
      {
        // Ugly, but effective, toggle the Horizontal Offset.
        var offset = Popup.HorizontalOffset;
        // Changing the offset and setting it back makes the open popup compute its position again
        // against the new target, ending on the original offset value.
        Popup.HorizontalOffset = offset + 1;
        Popup.HorizontalOffset = offset;
      }
    }
  }
}
