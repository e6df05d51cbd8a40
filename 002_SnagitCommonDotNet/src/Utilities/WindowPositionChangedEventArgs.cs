/*
 * Event data reporting, through a read-only flag fixed at construction, whether the window is
 * maximized after a position change.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
	public sealed class WindowPositionChangedEventArgs : EventArgs
	{
		private readonly bool m_isMaximized;

		public bool IsMaximized
		{
			get
			{
				return m_isMaximized;
			}
		}

		public WindowPositionChangedEventArgs( bool isMaximized )
		{
			m_isMaximized = isMaximized;
		}
	}
}
