/*
 * An EventWaitHandle that also implements IEventWaitHandle, with explicit interface members that
 * forward Set and Reset to the base handle.
 */
using System.Threading;

namespace SnagitCommonDotNet.Utilities
{
	public class MockableEventWaitHandle : EventWaitHandle, IEventWaitHandle
	{
		public MockableEventWaitHandle(bool initialState, EventResetMode resetMode) : base(initialState, resetMode)
		{
		}

		bool IEventWaitHandle.Set()
		{
			return Set();
		}

		bool IEventWaitHandle.Reset()
		{
			return Reset();
		}
	}
}
