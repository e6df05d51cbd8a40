using System;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Media;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// Forces the window to use software rendering once its source has been initialized.
	/// </summary>
	public sealed class SoftwareRenderingBehavior
		: Behavior<Window>
	{
		protected override void OnAttached()
		{
			AssociatedObject.SourceInitialized += associatedObject_SourceInitialized;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SourceInitialized -= associatedObject_SourceInitialized;
		}

		/// <summary>
		/// The HwndSource only exists once the source is initialized, so the render mode cannot be
		/// set earlier.
		/// </summary>
		private void associatedObject_SourceInitialized(object sender, EventArgs e)
		{
			// Any failure leaves the window on its default rendering rather than stopping it from
			// opening.
			try
			{
				if (PresentationSource.FromVisual(AssociatedObject) is HwndSource hwndSource)
				{
					hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
				}
			}
			catch
			{
				//Intentionally left empty
			}
		}
	}
}
