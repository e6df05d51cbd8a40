/*
 * Turns off maximizing for the attached window, deferring the DisableMaximize call to
 * SourceInitialized, when the native window exists, and unhooking it on detach.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Behaviors
{
	public sealed class DisableWindowMaximizeBehavior : Behavior<Window>
	{
		protected override void OnAttached()
		{
			AssociatedObject.SourceInitialized += HandleSourceIntialized;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SourceInitialized -= HandleSourceIntialized;
		}

		private void HandleSourceIntialized(object sender, EventArgs e)
		{
			AssociatedObject.DisableMaximize();
		}
	}
}
