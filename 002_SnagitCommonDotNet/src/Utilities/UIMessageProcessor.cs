using System;
using System.Security.Permissions;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	///     Class that processes UI messages.
	///     This is useful when you have a method that needs to run for a long period of time.
	///     This processing messages when they are pending so the user does not think the program has frozen...it's not.
	/// </summary>
	public static class UIMessageProcessor
	{
		#region Public Methods

		/// <summary>
		///     Processes UI messages.
		/// </summary>
		/// <param name="timeInMs">The amount of time to process messages</param>
		public static void ProcessUIMessages(int timeInMs = 200)
		{
			// TickCount difference stays correct across wraparound because the subtraction is
			// unchecked int arithmetic.
			int start = Environment.TickCount;

			//Loop through processing messages while the time has not expired
			while((Environment.TickCount - start) < timeInMs)
			{
				// Busy loop: it blocks the caller for timeInMs while still pumping the dispatcher
				// queue.
				DoEvents();
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		///     Does the events.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		public static void DoEvents()
		{
			//Dispatch a background frame
			var frame = new DispatcherFrame();
			// The Background priority callback runs only after higher-priority pending work, then
			// ends the nested frame.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
				new DispatcherOperationCallback(ExitFrames), frame);

			//Push the frame to the dispatcher
			Dispatcher.PushFrame(frame);
		}

		/// <summary>
		///     Exits the frames.
		///     This is used to exit the dispatch frame, which allows us to continue on.
		/// </summary>
		/// <param name="frame">The dispatcher frame.</param>
		private static object ExitFrames(object frame)
		{
			((DispatcherFrame)frame).Continue = false;
			return null;
		}

		#endregion
	}
}
