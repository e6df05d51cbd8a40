/*
 * Reports two cultures: the UI culture the operating system was installed with, and the current
 * thread's UI culture.
 */
using System.Globalization;

namespace SnagitCommonDotNet.Localization
{
    public class CultureRetriever : ICultureRetriever
    {
        public CultureInfo GetLocalMachineCultureInfo()
        {
            return CultureInfo.InstalledUICulture;
        }

        public CultureInfo GetCurrentAppUICulture()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}
