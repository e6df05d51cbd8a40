using System.Globalization;
using System.Resources;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Localization
{
    /// <summary>
    /// Interface for presenting Snagit's supported languages. This contains:
    /// 1. a method to get all languages
    /// 2. a method to get the mapping of a 2 letter code to a 3 letter code (non ISO standard)
    /// </summary>
    public interface ISupportedLanguageProvider
    {
        /// <summary>
        /// Returns the list of languages that Snagit supports
        /// </summary>
        IEnumerable<CultureInfo> GetSupportedLanguages();

        /// <summary>
        /// Returns the possibly non ISO 639-2 representation of the 2 letter code passed in.
        /// This is different than the ThreeLetterWindowsLanguage property in CultureInfo.
        /// </summary>
        string GetTwoToThreeLetterCodeMapping(string twoLetterCode);
    }
}
