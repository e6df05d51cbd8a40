/*
 * Closes an open popup as soon as it becomes disabled. It turns its PopupAnimation off for the
 * close and then puts back the previous setting.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
	public sealed class ClosePopupIfDisabledBehavior
		: Behavior<Popup>
	{
		protected override void OnAttached()
			=> AssociatedObject.IsEnabledChanged += popup_IsEnabledChanged;

		protected override void OnDetaching()
			=> AssociatedObject.IsEnabledChanged -= popup_IsEnabledChanged;

		private void popup_IsEnabledChanged(
			object sender,
			DependencyPropertyChangedEventArgs e)
		{
			// Only the change to disabled acts here; re-enabling the popup never reopens it.
			if (!AssociatedObject.IsEnabled && AssociatedObject.IsOpen)
			{
				PopupAnimation popupAnimation = AssociatedObject.PopupAnimation;
				AssociatedObject.PopupAnimation = PopupAnimation.None;
				AssociatedObject.IsOpen = false;
				AssociatedObject.PopupAnimation = popupAnimation;
			}
		}
	}
}
