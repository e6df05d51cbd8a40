using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Binds the popup to the button each time the button is checked, and forces the popup to place
	/// itself again.
	/// </summary>
	public class SetPopupPositionOnCheckedBehavior : Behavior<ToggleButton>
	{
		#region Variables

		public static readonly DependencyProperty PopupProperty = DependencyProperty.Register(
			"Popup",
			typeof(Popup),
			typeof(SetPopupPositionOnCheckedBehavior),
			new PropertyMetadata(null)
		);

		public Popup Popup
		{
			get
			{
				return (Popup)GetValue(PopupProperty);
			}
			set
			{
				SetValue(PopupProperty, value);
			}
		}
		private ToggleButton _toggleButton;

		#endregion Variables

		#region Event Handlers

		/// <summary>
		/// Is triggered when a behavior is attached to the ToggleButton
		/// </summary>
		protected override void OnAttached()
		{
			_toggleButton = AssociatedObject;
			_toggleButton.Checked += OnToggleButtonChecked;
			base.OnAttached();
		}

		/// <summary>
		/// Is triggered when a behavior is detached from the ToggleButton
		/// </summary>
		protected override void OnDetaching()
		{
			_toggleButton.Checked -= OnToggleButtonChecked;
			base.OnDetaching();
		}

		/// <summary>
		/// Is triggered when the ToggleButton has changed
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnToggleButtonChecked(object sender, RoutedEventArgs e)
		{
			AssociatedObject.BringIntoView();
			// Popup must be set before the button is checked, or this line throws.
			Popup.PlacementTarget = _toggleButton;
			// Shifting the offset away and back invalidates the popup position, so placement runs
			// against the new target without moving it for good.
			Popup.HorizontalOffset -= 1.0d;
			Popup.HorizontalOffset += 1.0d;

		}
		#endregion Event Handlers
	}
}
