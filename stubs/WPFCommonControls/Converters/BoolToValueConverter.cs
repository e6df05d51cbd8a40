// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    /// <summary>
    /// Converts true to TrueValue and anything else to FalseValue, and back.
    /// </summary>
    public class BoolToValueConverter<T> : IValueConverter
    {
        public T TrueValue { get; set; }

        public T FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isTrue && isTrue ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, TrueValue);
        }
    }
}
