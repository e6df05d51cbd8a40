using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Looks at the WPF application's windows on its UI thread; without an application nothing is
    /// open.
    /// </summary>
    internal sealed class WindowUtil : IWindowUtil
    {
        public bool AreWindowsOpen()
        {
            var app = Application.Current;
            return app != null && app.Dispatcher.Invoke( () => app.Windows.OfType<Window>().Any( w => w.IsVisible ) );
        }

        public bool IsModalWindowActive()
        {
            var app = Application.Current;
            return app != null && app.Dispatcher.Invoke( () => ComponentDispatcher.IsThreadModal );
        }
    }
}
