/*
 * Event data carrying a read-only flag, fixed at construction, for whether a window became active.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
	public sealed class WindowActivatedEventArgs : EventArgs
	{
		private readonly bool m_activated;

		public bool Activated
		{
			get
			{
				return m_activated;
			}
		}

		public WindowActivatedEventArgs( bool activated )
		{
			m_activated = activated;
		}
	}
}
