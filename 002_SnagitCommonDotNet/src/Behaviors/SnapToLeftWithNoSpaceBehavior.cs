using System.Windows;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Centers the element inside Container, but left-aligns it once the element is as wide as
	/// Container or wider, so the overflow runs off to the right.
	/// </summary>
	public class SnapToLeftWithNoSpaceBehavior : Behavior<FrameworkElement>
	{
		#region Variables

		public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register(
			"Container",
			typeof(FrameworkElement),
			typeof(SnapToLeftWithNoSpaceBehavior),
			new PropertyMetadata(null, new PropertyChangedCallback(OnContainerPropertyChanged))
		);

		public FrameworkElement Container
		{
			get
			{
				return (FrameworkElement)GetValue(ContainerProperty);
			}
			set
			{
				SetValue(ContainerProperty, value);
			}
		}

		#endregion Variables

		#region Overrides

		/// <summary>
		/// Attach to layout updated
		/// </summary>
		protected override void OnAttached()
		{
			// LayoutUpdated fires after every layout pass anywhere, so the alignment is checked
			// again often.
			AssociatedObject.LayoutUpdated += OnLayoutUpdated;
			base.OnAttached();
		}

		/// <summary>
		/// LayoutUpdated call will adjust the state upon updating the layout
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnLayoutUpdated(object sender, System.EventArgs e)
		{
			UpdateAlignment();
		}

		/// <summary>
		/// Recomputes at once when Container is changed, without waiting for a layout pass.
		/// </summary>
		private static void OnContainerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SnapToLeftWithNoSpaceBehavior)d).UpdateAlignment();
		}

		/// <summary>
		/// Update the alignment based on the current status of the element and parent
		/// </summary>
		private void UpdateAlignment()
		{
			// Container is optional; without it the alignment is left alone.
			if (AssociatedObject == null || Container == null)
			{
				return;
			}
			// load the current size of the frame
			AssociatedObject.HorizontalAlignment = AssociatedObject.ActualWidth >= Container.ActualWidth ? HorizontalAlignment.Left : HorizontalAlignment.Center;
		}

		/// <summary>
		/// Disconnect when applicable
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.LayoutUpdated -= OnLayoutUpdated;
			base.OnDetaching();
		}

		#endregion Overrides
	}
}
