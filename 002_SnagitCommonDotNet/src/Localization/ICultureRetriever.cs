using System.Globalization;
using System.Resources;

namespace SnagitCommonDotNet.Localization
{
    /// <summary>
    /// Interface for retrieving culture - primarily used for Unit testing reasons
    /// </summary>
    public interface ICultureRetriever
    {
        /// <summary>
        /// Gets the computer's culture
        /// </summary>
        CultureInfo GetLocalMachineCultureInfo();

        /// <summary>
        /// Gets the user interface culture of the current app/thread
        /// </summary>
        /// <returns>The Current UI Culture</returns>
        CultureInfo GetCurrentAppUICulture();
    }
}
