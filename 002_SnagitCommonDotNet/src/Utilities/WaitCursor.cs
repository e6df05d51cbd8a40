/*
 * Shows the wait cursor for the life of a using block: the constructor saves the current override
 * cursor and sets the wait cursor, and Dispose puts the saved one back.
 */
using System;
using System.Windows.Input;

namespace SnagitCommonDotNet.Utilities
{
	public class WaitCursor : IDisposable
	{
		private readonly Cursor m_previousCursor;

		public WaitCursor()
		{
			m_previousCursor      = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			if( disposing )
			{
				Mouse.OverrideCursor = m_previousCursor;
			}
		}

		#endregion
	}
}
