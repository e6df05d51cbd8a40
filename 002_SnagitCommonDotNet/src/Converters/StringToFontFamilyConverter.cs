using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Converters
{

    /// <summary>
    /// Converts from a Font Face string to a FontFamily object.
    /// </summary>
    [ValueConversion(typeof(string), typeof(FontFamily))]
    public class StringToFontFamilyConverter : IValueConverter
    {
        private bool _forceReadableFont;
        public bool ForceReadableFont
        {
            get { return _forceReadableFont; }
            set { _forceReadableFont = value; }
        }

        #region IValueConverter Members

        /// <summary>
        /// Changes from a string to a FontFamily.
        /// </summary>
        /// <param name="value">String Value to convert</param>
        /// <param name="targetType">Should be of type System.Windows.Media.FontFamily</param>
        /// <param name="parameter">Not Used</param>
        /// <param name="culture">Not Used</param>
        /// <returns>A FontFamily</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var stringValue = value as string;

            // Returns null when there is no container or no registered IFontUtils. Then family is
            // null and that is what the converter returns.
            var fontUtils = Dependency.DependencyContainer?.Resolve<IFontUtils>();

            var family = fontUtils?.CreateFontFamily(stringValue);
            // Replaces symbol fonts with a readable default font. Null or blank names skip the
            // check and return the created family as is.
            if (ForceReadableFont)
            {
                if (!String.IsNullOrWhiteSpace(stringValue))
                {
                    // A font name that is not installed makes WPF fall back to another font when
                    // rendering.
                    var defaultFontFamily = new FontFamily("ForceFontFullName");
                    try
                    {
						// If the current font family is a symbol font, use a standard font
                        if (fontUtils != null && fontUtils.IsSymbolFont(family))
                        {
                            return defaultFontFamily;
                        }
                    }
                    catch
                    {
                        // Any failure in the symbol check is also treated as unreadable and gives
                        // the default family.
                        return defaultFontFamily;
                    }
                }
            }
            return family;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
