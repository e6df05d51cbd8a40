namespace SnagitCommonDotNet.Utilities
{
	internal class PowerOptions : IPowerOptions
	{
		/// <summary>
		/// Common means by which users prevent sleep while watching movies is to use the screen saver.
		/// The current screen saver can be determined by the Windows API function SystemParameterInfo
		/// with SPI_GETSCREENSAVEACTIVE. This option is EXTREMELY laborious in C# so I chose a better way.
		/// Until we need more, I implemented simpler function calls to directly prevent sleep where
		/// available.
		///
		/// From MSDN (http://msdn.microsoft.com/en-us/library/aa373208.aspx):
		/// For Windows Vista and above, use the Power Management functions to prevent sleep.
		/// These functions place their own requirements on an active display or system and do not
		/// require the application to periodically reset the timer. For Windows WHISTLER (XP?) and
		/// Windows 98, use the SetThreadExecutionState function.
		/// </summary>
		public void PreventSleep()
		{
			// ES_CONTINUOUS keeps these flags in force until the next ES_CONTINUOUS call. The
			// display and system flags keep the screen on and stop the machine from sleeping.
			NativeMethods.SetThreadExecutionState(
				NativeMethods.EXECUTION_STATE.ES_CONTINUOUS |
				NativeMethods.EXECUTION_STATE.ES_DISPLAY_REQUIRED |
				NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED );
		}

		public void AllowSleep()
		{
			// Passing ES_CONTINUOUS alone clears what PreventSleep set. The state belongs to the
			// calling thread, so call this on the thread that called PreventSleep.
			NativeMethods.SetThreadExecutionState( NativeMethods.EXECUTION_STATE.ES_CONTINUOUS );
		}
	}
}
