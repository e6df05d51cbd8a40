/*
 * Event data for a window closing; handlers may change the RunningInBackground flag after
 * construction.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
	public sealed class WindowClosingEventArgs : EventArgs
	{
		public bool RunningInBackground { get; set; }

		public WindowClosingEventArgs( bool runningInBackground )
		{
			RunningInBackground = runningInBackground;
		}
	}
}
