/*
 * Mirrors the WPF Dispatcher members the program calls, so code can queue or run work without
 * holding a concrete Dispatcher.
 */
using System;
using System.Windows.Threading;

// ReSharper disable ArrangeThisQualifier

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IDispatcher
    {
        DispatcherOperation BeginInvoke(Delegate method);
        /// <summary>
        /// The two priority overloads differ in argument order: here the delegate comes first,
        /// while in the next overload the priority comes first.
        /// </summary>
        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);
        /// <summary>
        /// Takes one fixed argument before the params array, matching the Dispatcher overload of
        /// the same shape.
        /// </summary>
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args);
        /// <summary>
        /// Matches Dispatcher.CheckAccess, which reports whether the calling thread is the
        /// dispatcher's own thread.
        /// </summary>
        bool CheckAccess();
        void Invoke(Action method);
    }
}
