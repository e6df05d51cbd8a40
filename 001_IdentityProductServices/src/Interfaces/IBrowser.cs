namespace Identity.Product.Services.Interfaces
{
    using System;

    /// <summary>
    /// Abstraction over the system browser so sign-in can open pages without depending on a
    /// concrete browser.
    /// </summary>
    public interface IBrowser
    {
        // Allows the URL to be opened in a new tab/window in the browser currently in use.
        void OpenNewWindow(Uri requestUrl);
    }
}
