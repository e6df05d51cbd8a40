/*
 * Picks the culture to use from a list of supported languages. The caller's three-letter selection
 * wins when it resolves to a supported culture. Otherwise the current UI culture's two-letter code
 * is mapped to a three-letter one and looked up. DefaultCulture covers a missing provider, a
 * missing retriever or no match.
 */
using System.Globalization;
using System.Linq;
using SnagitCommonDotNet.Localization;

namespace SnagitBA.Localization;

public class DefaultLanguageProvider : IDefaultLanguageProvider
{
    private static readonly CultureInfo DefaultCulture = CultureInfo.GetCultureInfo("default-culture-name");

    private readonly ISupportedLanguageProvider _supportedLanguageProvider;

    public DefaultLanguageProvider(ISupportedLanguageProvider supportedLanguageProvider)
    {
        _supportedLanguageProvider = supportedLanguageProvider;
    }

    public CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, ICultureRetriever cultureRetriever)
    {
        if (_supportedLanguageProvider == null)
        {
            return DefaultCulture;
        }

        var supportedLanguages = _supportedLanguageProvider.GetSupportedLanguages();

        try
        {
            // Throws for a null or empty selection; the catch turns that, like any failure in this
            // block, into the UI-culture fallback.
            var selectedCulture = ResolveFromThreeLetterWindowsLanguageName(selectedThreeLetterLanguage);
            if (selectedCulture != null && supportedLanguages.Any(x => x.Name == selectedCulture.Name))
            {
                return supportedLanguages.First(x => x.Equals(selectedCulture));
            }
        }
        catch
        {
            // An unresolvable selection falls back to the UI culture.
        }

        if (cultureRetriever == null)
        {
            return DefaultCulture;
        }

        var uiCulture = cultureRetriever.GetCurrentAppUICulture();
        var threeLetterCode = _supportedLanguageProvider.GetTwoToThreeLetterCodeMapping(uiCulture.TwoLetterISOLanguageName);

        // Compares the mapped code exactly, without upper-casing it.
        return supportedLanguages.FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterCode)) ?? DefaultCulture;
    }

    public CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName)
    {
        if (string.IsNullOrEmpty(threeLetterWindowsLanguageName))
        {
            throw new System.ArgumentException("language name is missing");
        }

        // Matching is case-sensitive, so the input is upper-cased first, e.g. "enu" becomes "ENU";
        // an unknown name yields null.
        var languageName = threeLetterWindowsLanguageName.ToUpper();

        return _supportedLanguageProvider.GetSupportedLanguages()
            .FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(languageName));
    }
}
