using System.Globalization;

namespace SnagitBA.Localization
{
 /// <summary>
 /// Interface for retrieving the default language(culture)
 /// </summary>
 public interface IDefaultLanguageProvider
 {
  /// <summary>
  /// Returns a supported culture that is the best match for the given threeletter ISO language.
  /// The Given ISO code is first resolved to a two letter supported culture.
  /// Then the best match is found by getting the closest supported culture to the locally installed ones.
  /// </summary>
  CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, SnagitCommonDotNet.Localization.ICultureRetriever cultureRetriever);

  /// <summary>
  /// Resolves the given threeletter windows language name to a Supported Culture info.
  /// Since there are culture differences on how Snagit uses the 2 letter name and how Windows
  /// uses a 3 letter name this function combines the logic of resolving the correct name and culture
  /// </summary>
  /// <returns>The threeletter windowslanguage if found in the supported languages. null otherwise</returns>
  CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName);
 }
}
