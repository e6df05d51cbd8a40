/*
 * Supplies the cultures the application offers, taken from a caller's code list or a built-in
 * default list, and maps two-letter language codes to three-letter codes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnagitCommonDotNet.Localization
{
    public class SupportedLanguageProvider : ISupportedLanguageProvider
    {
        private static readonly string[] defaultSupportedLanguageCodes = {
            "en-US",
            "de-DE",
            "es-ES",
            "fr-FR",
            "ja-JP",
            "zh-CN"
        };

        private string[] supportedLanguageCodes;

        /// <summary>
        /// Keys are two-letter codes, as callers pass them; Chinese "zh" gets "chs".
        /// </summary>
        public readonly Dictionary<string, string> TwoLetterISOLanguageMapToSnagitThreeLetterCode = new Dictionary<string, string>
        {
            {"en", "enu" },
            {"de", "deu" },
            {"es", "esp" },
            {"fr", "fra" },
            {"ja", "jpn" },
            {"zh", "chs" }
        };

        public SupportedLanguageProvider(
            string[] supportedLanguageCodes = null)
        {
            // A null or empty array falls back to the defaults. A non-empty array is used as
            // given, without checking its codes.
            this.supportedLanguageCodes = supportedLanguageCodes != null && supportedLanguageCodes.Count() > 0 ? supportedLanguageCodes : defaultSupportedLanguageCodes;
        }

        public IEnumerable<CultureInfo> GetSupportedLanguages()
        {
            // The Select is deferred, so an unknown code throws CultureNotFoundException only when
            // the result is enumerated.
            return supportedLanguageCodes.Select(x => CultureInfo.GetCultureInfo(x));
        }

        public string GetTwoToThreeLetterCodeMapping(string twoLetterCode)
        {
            // The lookup is case-sensitive: "en" gives "enu" but "EN" gives an empty string, and a
            // null code throws from ContainsKey.
            if (TwoLetterISOLanguageMapToSnagitThreeLetterCode.ContainsKey(twoLetterCode))
            {
                return TwoLetterISOLanguageMapToSnagitThreeLetterCode[twoLetterCode];
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
