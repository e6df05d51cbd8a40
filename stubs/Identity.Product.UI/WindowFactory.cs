// Stand-in for the maker's identity UI library: the library's windows are not here, so every window shows nothing and reports Cancel.
using System;
using System.Net.NetworkInformation;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;

namespace Identity.Product.UI
{
    public class WindowFactory : IWindowFactory
    {
        public IWindow GetWindow(WindowType windowType) => new HeadlessWindow();

        private sealed class HeadlessWindow : IAccount, IIdentity, IMessage, ISelection
        {
            public event EventHandler Closed { add { } remove { } }
            public object ViewModel { get; set; }
            public IntPtr ParentHwnd { get; set; }
            public Outcome ModalResult { get; set; }
            public string SelectedItem => null;

            public bool ShowModal()
            {
                ModalResult = Outcome.Cancel;
                return false;
            }

            public void ShowModeless() { }
            public void Shutdown() { }
            public void InvokeOnMainThread(Action action) => action();
            public void Update(bool signedIn, bool trialExpired, string displayName, string email, string pictureUrl) { }
            public void UpdateTrial(int trialLength, int daysLeft, bool isExtended, bool expired) { }
        }
    }
}

namespace Identity.Product.UI.Utils
{
    public static class Connection
    {
        /// <summary>
        /// True while any network interface other than loopback is up.
        /// </summary>
        public static bool Available() => NetworkInterface.GetIsNetworkAvailable();
    }
}
