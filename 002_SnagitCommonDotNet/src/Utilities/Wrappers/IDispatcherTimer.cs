/*
 * Mirrors the DispatcherTimer members the program uses: interval, enabled flag, Tick event, and
 * start and stop.
 */
using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IDispatcherTimer
    {
        bool IsEnabled { get; set; }
        TimeSpan Interval { get; set; }
        event EventHandler Tick;
        void Start();
        void Stop();
    }
}
