/*
 * Converts Windows locale IDs into locale name strings through native calls, including the locale
 * name for the user's default UI language.
 */
using System.Text;

namespace SnagitCommonDotNet.Utilities
{
	public class LocaleInfoFromKernel32
	{
		public static string LocaleNameFromLocalId(ushort localeId)
		{
			var localeName = new StringBuilder(500);
			NativeMethods.LCIDToLocaleName(localeId, localeName, localeName.Capacity, 0);
			return localeName.ToString();
		}

		public static string LocaleNameUserDefault()
		{
			var language = NativeMethods.GetUserDefaultUILanguage();
			var localeStr = LocaleNameFromLocalId(language);
			var nameBuilder = new StringBuilder(500);
			// Looks up LOCALE_SNAME for the name just produced, which gives the locale name that
			// Windows reports for it.
			NativeMethods.GetLocaleInfoEx(localeStr, NativeMethods.LCTYPE.LOCALE_SNAME, nameBuilder, nameBuilder.Capacity);
			return nameBuilder.ToString();
		}
	}

}
