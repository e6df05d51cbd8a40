using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Behavior to allow an associated scrollviewer to autoscroll when a drag operation is happening
  /// </summary>
  public class DragScrollScrollviewerBehavior : Behavior<ScrollViewer>
  {
    /// <summary>
    /// Scroll step per tick; at a 30 ms interval this is about 333 units per second.
    /// </summary>
    private const double _scrollDelta = 10;

    private ScrollDirection _scrollDirection;
    private DispatcherTimer _dragScrollTimer;

    protected override void OnAttached()
    {
      _dragScrollTimer = new DispatcherTimer();
      _dragScrollTimer.Tick += TimerOnTick;
      // The timer only runs while the pointer is beyond the top or bottom edge during a drag.
      _dragScrollTimer.Interval = TimeSpan.FromMilliseconds(30);
      AssociatedObject.PreviewQueryContinueDrag += OnPreviewQueryContinueDrag;
    }

    protected override void OnDetaching()
    {
      _dragScrollTimer.IsEnabled = false;
      AssociatedObject.PreviewQueryContinueDrag -= OnPreviewQueryContinueDrag;
    }

    /// <summary>
    /// Handles the mouse being captured and determines target drag positions
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
      // The pointer is read directly because during DoDragDrop the scroll viewer receives no
      // ordinary mouse events.
      var position = AssociatedObject.PointFromScreen(MouseUtils.GetMousePosition());
      // A negative Y means the pointer is above the viewer; scrolling only starts if there is
      // content above to show.
      if (position.Y < 0 && AssociatedObject.VerticalOffset > 0)
      {
        _scrollDirection = ScrollDirection.TOP_TO_BOTTOM;
        _dragScrollTimer.IsEnabled = true;
      }
      else if (position.Y > AssociatedObject.RenderSize.Height && AssociatedObject.ScrollableHeight > AssociatedObject.VerticalOffset)
      {
        _scrollDirection = ScrollDirection.BOTTOM_TO_TOP;
        _dragScrollTimer.IsEnabled = true;
      }
      else
      {
        // Back inside the viewer, the scrolling stops.
        _dragScrollTimer.IsEnabled = false;
      }
    }

    /// <summary>
    /// Handles a tick of the drag and drop mouse capture timer for scrolling to allow drag and scrolling
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void TimerOnTick(object sender, EventArgs e)
    {
      // Catches a released button when no further drag query arrives to stop the timer.
      if (Mouse.LeftButton != MouseButtonState.Pressed)
      {
        _dragScrollTimer.IsEnabled = false;
      }

      if (_scrollDirection == ScrollDirection.TOP_TO_BOTTOM)
      {
        AssociatedObject.ScrollToVerticalOffset(AssociatedObject.VerticalOffset - _scrollDelta);
      }
      else
      {
        AssociatedObject.ScrollToVerticalOffset(AssociatedObject.VerticalOffset + _scrollDelta);
      }
    }

    #region Internal types

    private enum ScrollDirection
    {
      TOP_TO_BOTTOM,
      BOTTOM_TO_TOP
    }

    #endregion
  }
}
