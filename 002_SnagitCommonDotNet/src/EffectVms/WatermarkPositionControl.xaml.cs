/*
 * Lets the user pick a watermark position by clicking or dragging on PositionCanvas and stores it
 * as two percentages. Mouse down sets the offsets and captures the mouse. Moves update the offsets
 * only while the canvas holds capture and the left button is held. Mouse up raises the bubbling
 * PositionChanged event before releasing capture, so listeners read the final offsets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for WatermarkPositionControl.xaml
	/// </summary>
	public partial class WatermarkPositionControl : UserControl
	{
		public event RoutedEventHandler PositionChanged
		{
			add => AddHandler(PositionChangedEvent, value);
			remove => RemoveHandler(PositionChangedEvent, value);
		}

		/// <summary>
		/// Percent distance of the chosen point from the canvas's right edge, from 0 to 100.
		/// </summary>
		public double HorizontalOffset
		{
			get => (double) GetValue(HorizontalOffsetProperty);
			set => SetValue(HorizontalOffsetProperty, value);
		}

		/// <summary>
		/// Percent distance of the chosen point from the canvas's bottom edge, from 0 to 100.
		/// </summary>
		public double VerticalOffset
		{
			get => (double) GetValue(VerticalOffsetProperty);
			set => SetValue(VerticalOffsetProperty, value);
		}

		public static readonly RoutedEvent PositionChangedEvent = EventManager.RegisterRoutedEvent(
			"PositionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
			typeof(WatermarkPositionControl));

		public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(nameof(HorizontalOffset),
			typeof(double), typeof(WatermarkPositionControl), new PropertyMetadata(0.0));

		public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(nameof(VerticalOffset),
			typeof(double), typeof(WatermarkPositionControl), new PropertyMetadata(0.0));

		public WatermarkPositionControl()
		{
			InitializeComponent();
		}

		private void PositionCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			ChangeOffsetBasedOnMousePosition();
			Mouse.Capture(PositionCanvas);
		}

		private void PositionCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			RaiseEvent(new RoutedEventArgs(PositionChangedEvent));
			PositionCanvas.ReleaseMouseCapture();
		}

		private void PositionCanvas_OnMouseMove(object sender, MouseEventArgs e)
		{
			if (PositionCanvas.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
			{
				ChangeOffsetBasedOnMousePosition();
			}
		}

		private void ChangeOffsetBasedOnMousePosition()
		{
			var mousePosition = Mouse.GetPosition(PositionCanvas);
			// Distances are measured from the right and bottom edges and clamped to the canvas.
			// With ActualWidth 200 and X 50, 200 - 50 = 150 gives 75 percent. An X at or left of 0
			// gives 100, and an X past the right edge gives 0.
			var mouseX = System.Math.Min(System.Math.Max(PositionCanvas.ActualWidth - mousePosition.X, 0), PositionCanvas.ActualWidth);
			var mouseY = System.Math.Min(System.Math.Max(PositionCanvas.ActualHeight - mousePosition.Y, 0), PositionCanvas.ActualHeight);
			HorizontalOffset = mouseX / PositionCanvas.ActualWidth * 100;
			VerticalOffset = mouseY / PositionCanvas.ActualHeight * 100;
		}
	}
}
