using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// This behavior moves the popup when the placement taget moves.
	/// Some controls can move after the initial render and this is neccesary to account for that.
	/// </summary>
	public class UpdatePositionOnUpdateLayoutPopupBehavior : Behavior<Popup>
	{
		#region Variables

		private Point _lastKnownLocation;

		#endregion Variables

		#region Event Handlers

		/// <summary>
		/// Is triggered when a behavior is attached to the Popup
		/// </summary>
		protected override void OnAttached()
		{
			// PlacementTarget must be set before the behavior attaches; it is read once, and later
			// changes are not followed.
			AssociatedObject.PlacementTarget.LayoutUpdated += OnLayoutUpdated;
			base.OnAttached();
		}

		/// <summary>
		/// Is triggered when a behavior is detached from the Popup
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.PlacementTarget.LayoutUpdated -= OnLayoutUpdated;
			base.OnDetaching();
		}

		/// <summary>
		/// Is triggered when the control whose location this popup equates to is moved.
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The arguments of the event</param>
		private void OnLayoutUpdated(object sender, System.EventArgs e)
		{
			// If the target isn't visible
			if (PresentationSource.FromVisual(AssociatedObject.PlacementTarget) == null)
			{
				return;
			}

			// The target's screen position at its top-left corner is compared, so moves in layout
			// that do not change it cause no work.
			Point loc = AssociatedObject.PlacementTarget.PointToScreen(new Point());

			if (_lastKnownLocation != loc)
			{
				// When this Popup is still "closed," it can sometimes "calculate" the position to be in the middle of nowhere.
				// Upon open it fixes itself, but here we have to account for it by jiggering the HorizontalOffset back and forth
				// lest we leave the Popup in the top corner of the screen.
				AssociatedObject.HorizontalOffset += 1.0d;
				// Adding then removing one pixel leaves the offset as it was but makes the popup
				// compute its position again.
				AssociatedObject.HorizontalOffset -= 1.0d;
				_lastKnownLocation = loc;
			}
		}

		#endregion Event Handlers
	}
}
