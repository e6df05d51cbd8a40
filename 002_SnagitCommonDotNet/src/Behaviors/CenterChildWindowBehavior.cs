/*
 * Sets a WPF window's startup position when the behavior is attached, using a resolved
 * parent-window wrapper. If no wrapper resolves, the location is left as it was.
 */
using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Behaviors
{
	public sealed class CenterChildWindowBehavior : Behavior<Window>
	{
		private readonly IParentWindowWrapper m_parentWindowWrapper =
			 Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();

		protected override void OnAttached()
		{
			if (m_parentWindowWrapper != null)
			{
				if (m_parentWindowWrapper.IsVisible)
				{
					// The window is centered on its owner only when the parent is visible and not
					// maximized. Otherwise it is centered on the screen.
					AssociatedObject.WindowStartupLocation = m_parentWindowWrapper.IsMaximized ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
				}
				else
				{
					AssociatedObject.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}
			}
		}
	}
}
