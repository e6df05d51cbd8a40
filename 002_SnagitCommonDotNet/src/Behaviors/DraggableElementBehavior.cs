using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using SnagitCommonDotNet.Utilities;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Behaviors
{
  /// <summary>
  /// Allows an element to have drag functionality
  /// </summary>
  public class DraggableElementBehavior : Behavior<FrameworkElement>
  {
    private const int GwlExStyle = -20;
    private const int WsExTransparent = 0x20;

    /// <summary>
    /// Static, so every instance shares one floating preview window; only one capture-style drag
    /// can run at a time across all instances.
    /// </summary>
    private static Window _dummyWindow;
    private object _dragData;

    #region Public properties

    /// <summary>
    /// DP that determines the element capturing the mouse
    /// </summary>
    public static readonly DependencyProperty MouseCaptureElementProperty = DependencyProperty.Register(
      nameof(MouseCaptureElement),
      typeof(FrameworkElement),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// DP that determines a command that executes when the mouse moves while captured. The command's param object
    /// will specify a property for each of these items:
    /// 1) The element that represents the data being dragged.
    /// 2) The data being dragged.
    /// </summary>
    public static readonly DependencyProperty MouseCaptureMouseMoveCommandProperty = DependencyProperty.Register(
      nameof(MouseCaptureMouseMoveCommand),
      typeof(ICommand),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// DP that determines a command that executes when the drag action ends (good place to perform drop logic!)
    /// The command's param object will specify a property for each of these items:
    /// 1) The element that represents the data being dragged.
    /// 2) The data being dragged.
    /// </summary>
    public static readonly DependencyProperty DragCompletedCommandProperty = DependencyProperty.Register(
      nameof(DragCompletedCommand),
      typeof(ICommand),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// DP that determines the data being dragged (optional)
    /// </summary>
    public static readonly DependencyProperty DragDataProperty = DependencyProperty.Register(
      nameof(DragData),
      typeof(object),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// DP that determines the drag and drop type (copy, move, etc)
    /// </summary>
    public static readonly DependencyProperty DragDropEffectsProperty = DependencyProperty.Register(
      nameof(DragDropEffects),
      typeof(DragDropEffects),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(DragDropEffects.None));

    /// <summary>
    /// DP that determines the the element to use as the drag visual (optional)
    /// </summary>
    public static readonly DependencyProperty DraggingVisualProperty = DependencyProperty.Register(
      nameof(DraggingVisual),
      typeof(FrameworkElement),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(null));

    /// <summary>
    /// DP that determines if a drag operation is happening
    /// </summary>
    public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register(
      nameof(IsDragging),
      typeof(bool),
      typeof(DraggableElementBehavior),
      new FrameworkPropertyMetadata(false) { BindsTwoWayByDefault = true });

    /// <summary>
    /// DP that defines whether drag and dropping should even happen (for cases like when edit mode is disabled, we want
    /// to disable dragging)
    /// </summary>
    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
      nameof(IsEnabled),
      typeof(bool),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(true));

    /// <summary>
    /// DP that defines whether the current data should be cloned for a drag operation to copy it (requires the drag data
    /// to be ICloneable). This is useful for Preview<->FilmStrip operations where we don't want to remove the data we
    /// targeted
    /// </summary>
    public static readonly DependencyProperty CloneDataProperty = DependencyProperty.Register(
      nameof(CloneData),
      typeof(bool),
      typeof(DraggableElementBehavior),
      new PropertyMetadata(false));

    /// <summary>
    /// Element that determines the mouse should captured
    /// </summary>
    public FrameworkElement MouseCaptureElement
    {
      get => (FrameworkElement)GetValue(MouseCaptureElementProperty);
      set => SetValue(MouseCaptureElementProperty, value);
    }

    /// <summary>
    /// Command to execute when the mouse moves while captured
    /// </summary>
    public ICommand MouseCaptureMouseMoveCommand
    {
      get => (ICommand)GetValue(MouseCaptureMouseMoveCommandProperty);
      set => SetValue(MouseCaptureMouseMoveCommandProperty, value);
    }

    /// <summary>
    /// Command to execute when the drag action ends
    /// </summary>
    public ICommand DragCompletedCommand
    {
      get => (ICommand)GetValue(DragCompletedCommandProperty);
      set => SetValue(DragCompletedCommandProperty, value);
    }

    /// <summary>
    /// Data being dragged (optional, if not present the data context of the element with this behavior added will be used)
    /// </summary>
    public object DragData
    {
      get => GetValue(DragDataProperty);
      set => SetValue(DragDataProperty, value);
    }

    /// <summary>
    /// Drag and drop effect (copy, move, etc)
    /// </summary>
    public DragDropEffects DragDropEffects
    {
      get => (DragDropEffects)GetValue(DragDropEffectsProperty);
      set => SetValue(DragDropEffectsProperty, value);
    }

    /// <summary>
    /// Element to use as the drag visual (optional)
    /// </summary>
    public FrameworkElement DraggingVisual
    {
      get => (FrameworkElement)GetValue(DraggingVisualProperty);
      set => SetValue(DraggingVisualProperty, value);
    }

    /// <summary>
    /// A drag operation is happening if true
    /// </summary>
    public bool IsDragging
    {
      get => (bool)GetValue(IsDraggingProperty);
      set => SetValue(IsDraggingProperty, value);
    }

    /// <summary>
    /// Whether dragging is enables
    /// </summary>
    public bool IsEnabled
    {
      get => (bool)GetValue(IsEnabledProperty);
      set => SetValue(IsEnabledProperty, value);
    }

    /// <summary>
    /// Whether data should be cloned before the drag/drop operation fires
    /// </summary>
    public bool CloneData
    {
      get => (bool)GetValue(CloneDataProperty);
      set => SetValue(CloneDataProperty, value);
    }

    #endregion

    #region Overridden methods

    protected override void OnAttached()
    {
      // Register to events to begin drag
      AssociatedObject.MouseMove += OnMouseMove;
      AssociatedObject.GiveFeedback += OnGiveFeedback;
    }

    protected override void OnDetaching()
    {
      // We need to unregister to avoid memory leaks
      AssociatedObject.MouseMove -= OnMouseMove;
      AssociatedObject.GiveFeedback -= OnGiveFeedback;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Mouse move event handler for the attached element that starts the drag and drop operation
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (!IsEnabled)
      {
        return;
      }

      if (sender is FrameworkElement element && e.LeftButton == MouseButtonState.Pressed)
      {
        // We need to handle mouse capture as a custom drag and drop operation if the MouseCaptureElement
        // is not null
        if (MouseCaptureElement != null)
        {
          // MouseMove keeps firing while the button is held, so an existing preview window means a
          // capture drag is already running and must not be restarted.
          if (_dummyWindow != null)
          {
            return;
          }

          // Create the dummy visual
          SetupDragVisual(DraggingVisual ?? AssociatedObject);
          // Capture routes later mouse moves and the button release to MouseCaptureElement, even
          // when the pointer leaves it.
          MouseCaptureElement.CaptureMouse();
          IsDragging = true;
          MouseCaptureElement.MouseMove += OnMouseCaptureMove;
          MouseCaptureElement.MouseUp += OnMouseCaptureRelease;
          MouseCaptureElement.LostMouseCapture += OnMouseCaptureLost;
          // The data is taken once at drag start, so a clone made by GetDragData is reused for
          // every move and for the drop.
          _dragData = GetDragData();
        }

        // Mouse capture is NOT being used, kickoff the normal WPF drag and drop process
        else
        {
          if (DraggingVisual != null)
          {
            SetupDragVisual(DraggingVisual);
            IsDragging = true;
            // DoDragDrop blocks until the drop or cancel, so IsDragging and the preview stay in
            // place for the whole operation.
            DragDrop.DoDragDrop(AssociatedObject, GetDragData(), DragDropEffects);
            IsDragging = false;
            RemoveDragVisual();
          }
          else
          {
            // When no visual is defined we still want the "IsDragging" state to be 
            // updated
            IsDragging = true;
            // No preview window exists here, so OnGiveFeedback leaves the default cursors alone.
            DragDrop.DoDragDrop(AssociatedObject, GetDragData(), DragDropEffects);
            IsDragging = false;
          }
        }
      }
    }

    /// <summary>
    /// Determines the drag data for a drag and drop operation. Uses <see cref="DragData"/> as the primary data to be
    /// dragged. If that is not set, uses the DataContext of this behaviors associated object as the data. If
    /// <see cref="CloneData"/> is true, clones the data before returning it as the drag data
    /// </summary>
    /// <returns>The data to be dragged during the operation</returns>
    private object GetDragData()
    {
      // Determine the data to drag
      var data = DragData ?? AssociatedObject.DataContext;

      // Clone the drag data if that is desired and we can
      if (CloneData && data is ICloneable cloneable)
      {
        // Only ICloneable data is copied; other data is passed as is even when CloneData is true.
        return cloneable.Clone();
      }

      // Return the data being dragged
      return data;
    }

    /// <summary>
    /// Gets called only if mouse capture move is enabled and the defined capture element is capturing the mouse
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event arguments</param>
    private void OnMouseCaptureMove(object sender, MouseEventArgs e)
    {
      if (MouseCaptureMouseMoveCommand != null)
      {
        // The element and data are passed so the command can work out the hover target without
        // knowing about this behavior.
        MouseCaptureMouseMoveCommand.Execute(new DraggableElementMouseCaptureCommandParameters(MouseCaptureElement, _dragData));
      }

      UpdateDummyWindowPosition();
    }

    /// <summary>
    /// Gets called when mouse capture is released and drop should happen
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event arguments</param>
    private void OnMouseCaptureRelease(object sender, EventArgs e)
    {
      // Order matters: the preview is closed and handlers removed before capture is released, and
      // the drop command runs last, once the drag state is fully cleared.
      IsDragging = false;
      RemoveDragVisual();
      MouseCaptureElement.MouseMove -= OnMouseCaptureMove;
      MouseCaptureElement.MouseUp -= OnMouseCaptureRelease;
      MouseCaptureElement.LostMouseCapture -= OnMouseCaptureLost;
      MouseCaptureElement.ReleaseMouseCapture();

      if (DragCompletedCommand != null)
      {
        // Ask the viewmodel to do the drop
        DragCompletedCommand.Execute(new DraggableElementMouseCaptureCommandParameters(MouseCaptureElement, _dragData));
      }

      // Clear the drag data
      _dragData = null;
    }

    /// <summary>
    /// Gets called when mouse capture is lost without a button release; ends the drag without a drop
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event arguments</param>
    private void OnMouseCaptureLost(object sender, MouseEventArgs e)
    {
      IsDragging = false;
      RemoveDragVisual();
      MouseCaptureElement.MouseMove -= OnMouseCaptureMove;
      MouseCaptureElement.MouseUp -= OnMouseCaptureRelease;
      MouseCaptureElement.LostMouseCapture -= OnMouseCaptureLost;
      _dragData = null;
    }

    /// <summary>
    /// Gets called when the display should be updated during a drag and drop operation
    /// </summary>
    /// <param name="sender">Event Sender</param>
    /// <param name="e">Event arguments</param>
    private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
      // Without a custom visual the system drag cursors are kept; with one they are hidden so the
      // preview window stands in for them.
      if (DraggingVisual != null)
      {
        UpdateDummyWindowPosition();
        e.UseDefaultCursors = false;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Sets up the drag visual element
    /// </summary>
    /// <param name="element">Element to use as the drag visual</param>
    private void SetupDragVisual(FrameworkElement element)
    {
      // Use a Rectangle with Visual Brush as a dummy representation of the visual, because using a
      // Border causes line flicker when simulating drag and drop events in autohotkey - Use ImageBrush with an image created by rendering the visual instead of
      // using VisualBrush because this is considerably faster
      var dpiValues = UtilityMethods.GetDpiOfVisual(element);
      var brush = new ImageBrush(UtilityMethods.RenderVisualAsBitmap(element, dpiValues.DpiX, dpiValues.DpiY));
      var visualRectangle = new Rectangle
      {
        Width = element.ActualWidth,
        Height = element.ActualHeight,
        IsHitTestVisible = false,
        Fill = brush,
        Effect = new DropShadowEffect
        {
          Direction = 270,
          ShadowDepth = 2,
          BlurRadius = 10,
          Opacity = 0.5
        }
      };

      // Borderless, transparent and topmost so only the snapshot and its shadow show above every
      // window.
      _dummyWindow = new Window
      {
        SizeToContent = SizeToContent.WidthAndHeight,
        Content = visualRectangle,
        WindowStyle = WindowStyle.None,
        ResizeMode = ResizeMode.NoResize,
        AllowsTransparency = true,
        ShowInTaskbar = false,
        Topmost = true,
        Background = Brushes.Transparent,
        IsHitTestVisible = false
      };
      // The window is shown before its handle is read; WindowInteropHelper.Handle has no HWND
      // until the window has been shown.
      _dummyWindow.Show();

      // Let mouse input pass through the dummy window
      var hwnd = new System.Windows.Interop.WindowInteropHelper(_dummyWindow).Handle;
      var currentWindowStyles = NativeMethods.GetWindowLong(hwnd, GwlExStyle);
      // WS_EX_TRANSPARENT lets mouse input fall through to the windows under the preview, so hit
      // testing and drop targets see the real content.
      NativeMethods.SetWindowLong(hwnd, GwlExStyle, currentWindowStyles | WsExTransparent);

      UpdateDummyWindowPosition();
    }

    /// <summary>
    /// Updates the drag window position to the mouse position
    /// </summary>
    private void UpdateDummyWindowPosition()
    {
      if (_dummyWindow == null)
      {
        return;
      }

      var mousePos = MouseUtils.GetMousePosition();
      // Window.Left and Top are in device-independent units, so the pixel position is converted
      // before use.
      ScaleUI.ConvertPixelsToPoints(ref mousePos);
      // Centres the preview on the pointer: a 200x100 window with the pointer at (500, 300) gets
      // Left 400 and Top 250.
      var kMouseVectorFromWindowCenter = GetPointAndWindowCenterVector(_dummyWindow, mousePos);
      _dummyWindow.Left = kMouseVectorFromWindowCenter.X;
      _dummyWindow.Top = kMouseVectorFromWindowCenter.Y;
    }

    /// <summary>
    /// Calculates the vector between the point and the center of the window
    /// </summary>
    /// <param name="window">Window to use as the basis for the center location</param>
    /// <param name="point">Point to use for the ending point</param>
    private Vector GetPointAndWindowCenterVector(Window window, Point point)
    {
      // ActualWidth and ActualHeight are 0 before the first layout, in which case the window's
      // corner rather than its centre sits on the pointer.
      var windowCenter = new Point(window.ActualWidth / 2, window.ActualHeight / 2);
      var differenceVector = new Vector(point.X - windowCenter.X, point.Y - windowCenter.Y);
      return differenceVector;
    }

    /// <summary>
    /// Removes the drag visual element
    /// </summary>
    private void RemoveDragVisual()
    {
      if (_dummyWindow != null)
      {
        // Closing and clearing the static field lets the next drag, from any instance, create a
        // new preview.
        _dummyWindow.Close();
        _dummyWindow = null;
      }
    }

    #endregion
  }
}
