using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Newtonsoft.Json;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Lists installed and custom fonts, caching the result in memory and the checks on disk, and
	/// keeps a list of the five most recent fonts.
	/// </summary>
	public sealed class FontUtils : IFontUtils
	{
		public static FontFamily MainAppFontFamily { get; } = new FontFamily(new Uri(@"pack://application:,,,/Fonts/#Source Sans Pro"), "Source Sans Pro");

		public static FontFamily AlternateAppFontFamily { get; } = new FontFamily(new Uri(@"pack://application:,,,/Fonts/#Source Serif Pro"), "Source Serif Pro");

		private static string RecentFontFamiliesFilepath => Path.Combine(Dependency.DependencyContainer.Resolve<ISnagitPaths>().UserSettingsDirectory, "RecentFontFamilies.json");

		private static ObservableMruList<string> recentFontFamilies;

		public ObservableMruList<string> RecentFontFamilies
		{
			get
			{
				// Loaded lazily on first use; the field is static, so every instance shares one
				// list.
				if (recentFontFamilies == null)
				{
					LoadRecentFonts();
				}

				return recentFontFamilies;
			}
		}

		public void LoadRecentFonts()
		{
			List<string> fonts = null;
			try
			{
				// A missing or corrupt file, or one that reads as null, leaves an empty list.
				fonts = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(FontUtils.RecentFontFamiliesFilepath));
			}
			catch (Exception)
			{
			}

			if (fonts == null)
			{
				fonts = new List<string>();
			}

			// Drops fonts that are no longer available; this also builds the font list if it is
			// not cached yet.
			fonts = fonts.Intersect(AvailableFontFamilies).ToList();

			recentFontFamilies = new ObservableMruList<string>(fonts, 5);
		}

		public static void SaveRecentFonts()
		{
			// Throws if called before the list has been loaded, because the field is still null.
			var allFontsAsList = recentFontFamilies.ToList();
			try
			{
				var json = JsonConvert.SerializeObject(allFontsAsList);

				using (new FileUnhiderRehider(FontUtils.RecentFontFamiliesFilepath))
				{
					File.WriteAllText(FontUtils.RecentFontFamiliesFilepath, json);
				}

			}
			catch (Exception)
			{
			}
		}

		public static event EventHandler AvailableFontFamiliesChanged;

		public void UpdateFontFamilies()
		{
			// Clearing the static cache makes the next read of AvailableFontFamilies rescan the
			// installed and custom fonts.
			_availableFontFamilies = null;
			AvailableFontFamiliesChanged?.Invoke(null, EventArgs.Empty);
		}

		public IReadOnlyCollection<string> AvailableFontFamilies
		{
			get
			{
				if (_availableFontFamilies == null)
				{
					List<string> allAvailableFonts;
					using (var installedFonts = new InstalledFontCollection())
					{
						allAvailableFonts = installedFonts?.Families.Select(family => family.Name).ToList();
					}

					var privateFonts = new PrivateFontCollection();
					// Custom fonts are searched in all subfolders, but only .ttf files are picked
					// up.
					foreach (var f in Dependency.DependencyContainer.Resolve<IDirectory>().GetFiles(Dependency.DependencyContainer.Resolve<ISnagitPaths>().CustomFontsDirectory, "*.ttf", SearchOption.AllDirectories))
					{
						privateFonts.AddFontFile(f);
					}

					allAvailableFonts.AddRange(privateFonts.Families.Select(x => x.Name));
					allAvailableFonts.Sort();

					// The cache file is in the version-specific settings folder and maps family
					// name to whether it can be rendered, so the slow CanGenerateFont check runs
					// only for names it has not seen.
					var cacheFilePath = Path.Combine(Dependency.DependencyContainer.Resolve<ISnagitPaths>().UserSettingsDirectoryMajorSpecific, "fontCache.json");
					Dictionary<string, bool> fontCache = null;
					try
					{
						var json = File.ReadAllText(cacheFilePath);
						fontCache = JsonConvert.DeserializeObject<Dictionary<string, bool>>(json);
					}
					catch
					{
						// swallow exceptions, recreate cache
					}

					if (fontCache == null)
					{
						fontCache = new Dictionary<string, bool>();
					}

					bool CanGenerateFontFallback(string fontFamily)
					{
						if (string.IsNullOrEmpty(fontFamily))
						{
							return false;
						}

						if (fontCache.TryGetValue(fontFamily, out var result))
						{
							return result;
						}

						var canGenerateFont = CanGenerateFont(fontFamily);
						fontCache[fontFamily] = canGenerateFont;

						return canGenerateFont;
					}

					// Distinct runs before the check, so each family is tested once even when
					// installed and custom fonts share a name.
					_availableFontFamilies = allAvailableFonts
						.Distinct()
						.Where(CanGenerateFontFallback)
						.ToList();

					// resave only knows fonts
					try
					{
						var json = JsonConvert.SerializeObject(fontCache);
						File.WriteAllText(cacheFilePath, json);
					}
					catch
					{
						// swallow exceptions, just able to save the cache properly
					}
				}

				return _availableFontFamilies.AsReadOnly();
			}
		}

		private static List<string> _availableFontFamilies;

		public FontFamily CreateFontFamily(string fontFamily)
		{
			// A blank name gives a default FontFamily, not an exception.
			if (string.IsNullOrWhiteSpace(fontFamily))
			{
				return new FontFamily();
			}

			//Windows maintains a collection of all installed fonts per WindowsDesktopWindowManger (WDM) instance. 
			//We want this to include private custom fonts so check to see if this is a system font before looking for the private custom font folder
			if (IsFontInstalled(fontFamily))
			{
				return new FontFamily(fontFamily);
			}
			else
			{
				// Not installed: builds a file URI into the custom fonts folder with "#family"
				// added.
				return new FontFamily(new Uri(Path.Combine(Dependency.DependencyContainer.Resolve<ISnagitPaths>().CustomFontsDirectory, fontFamily)).AbsoluteUri + "#" + fontFamily);
			}
		}

		public bool CanGenerateFont(string fontFamily)
		{
			try
			{
				var fontFam = CreateFontFamily(fontFamily);
				var typeface = GetFontTypeface(fontFam);

				if (typeface == null)
				{
					return false;
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		public bool IsSymbolFont(FontFamily fontFamily)
		{
			var typeface = GetFontTypeface(fontFamily);
			return typeface != null && typeface.Symbol;
		}

		/// <summary>
		/// Only the first typeface is checked; null means no typeface, or no glyph typeface for it.
		/// </summary>
		private static GlyphTypeface GetFontTypeface(FontFamily fontFamily)
		{
			var typeFaces = fontFamily?.GetTypefaces();
			if (typeFaces == null || typeFaces.Count == 0)
			{
				return null;
			}

			GlyphTypeface glyphTypeFace = null;
			typeFaces.First()?.TryGetGlyphTypeface(out glyphTypeFace);
			return glyphTypeFace;
		}

		public static void SetDefaultApplicationFont()
		{
			// OverrideMetadata may be called only once per type, so calling this twice throws.
			TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(MainAppFontFamily));
			TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(MainAppFontFamily));
		}

		public bool IsFontInstalled(string fontName)
		{
			//Look for a font that has a normal style, if not keep looking for a different style that could look like the font we want. 
			//Ex: Hasklig-ExtraLight has the Normal style, but doesn't look like Hasklig at all. But Hasklig-Bold has a normal style and does look like Hasklig
			foreach (System.Drawing.FontStyle style in Enum.GetValues(typeof(System.Drawing.FontStyle)))
			{
				try
				{
					using (var font = new System.Drawing.Font(fontName, 8f, style))
					{
						// GDI+ swaps in another font when the name is unknown, so a match only
						// counts if the name comes back the same.
						if (string.Compare(fontName, font.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							return true;
						}
					}
				}
				catch
				{
					//Try using FontStyles that are properly set as the Normal style if the font we're looking for uses this type of style as the normal style.
				}
			}

			return false;
		}
	}
}
