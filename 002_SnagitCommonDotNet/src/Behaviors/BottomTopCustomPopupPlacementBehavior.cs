/*
 * Places a popup centred horizontally below its target, with a spot above the target as the second
 * choice. Attaching saves the popup's Placement, switches it to Custom and hooks the callback.
 * Detaching restores the saved mode and unhooks the callback, so the two calls must pair.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;

namespace SnagitCommonDotNet.Behaviors
{
	public sealed class BottomTopCustomPopupPlacementBehavior
		: Behavior<Popup>
	{
		private int _verticalOffest;
		private PlacementMode _behaviorPlacement;

		public int VerticalOffset
		{
			get => _verticalOffest;
			set => _verticalOffest = value;
		}

		protected override void OnAttached()
		{
			_behaviorPlacement = AssociatedObject.Placement;
			AssociatedObject.Placement = PlacementMode.Custom;
			AssociatedObject.CustomPopupPlacementCallback += GetBottomTopPlacement;
			
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Placement = _behaviorPlacement;
			AssociatedObject.CustomPopupPlacementCallback -= GetBottomTopPlacement;
		}

		private CustomPopupPlacement[] GetBottomTopPlacement(
			Size popupSize,
			Size targetSize,
			Point offset)
		{
			// The size WPF passes in is replaced by the child's rendered size plus its margins, so
			// margins count toward centring and the above-target offset.
			if (AssociatedObject.Child is FrameworkElement child)
			{
				popupSize = new Size(
					child.ActualWidth + child.Margin.Left + child.Margin.Right,
					child.ActualHeight + child.Margin.Top + child.Margin.Bottom);
			}

			// Example: a target 100 wide and a popup 60 wide give 50 - 30 = 20, which centres the
			// popup.
			var horizontalOffset = (targetSize.Width / 2.0) - (popupSize.Width / 2.0);

			// WPF tries these in order. Below the target comes first and above is the fallback,
			// and VerticalOffset is the gap in either direction.
			return new CustomPopupPlacement[]
			{
				new CustomPopupPlacement(
					new Point(horizontalOffset, targetSize.Height + VerticalOffset),
					PopupPrimaryAxis.Vertical),

				new CustomPopupPlacement(
					new Point(horizontalOffset, -(popupSize.Height + VerticalOffset)),
					PopupPrimaryAxis.Vertical)
			};
		}
	}
}
