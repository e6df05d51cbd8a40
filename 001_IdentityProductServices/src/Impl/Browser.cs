/*
 * Opens a URI with the system's default handler by shell-executing its absolute URI as a new
 * process.
 */
using System;
using System.Diagnostics;
using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    public class Browser : IBrowser
    {
        public void OpenNewWindow(Uri requestUrl)
        {
            Process.Start(new ProcessStartInfo(requestUrl.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
