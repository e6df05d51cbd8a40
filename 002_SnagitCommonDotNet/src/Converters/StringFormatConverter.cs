/*
 * Formats a bound value through the composite format string held in the StringFormat dependency
 * property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Converters
{
    public class StringFormatConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register(
                nameof(StringFormat),
                typeof(string), typeof(StringFormatConverter), new PropertyMetadata(string.Empty));

        public string StringFormat
        {
            get => (string) GetValue(StringFormatProperty);
            set => SetValue(StringFormatProperty, value);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Interpolation turns the value into text first, so a specifier such as {0:N2} in
            // StringFormat applies to a string and has no effect. A null value becomes empty.
            var result = $"{value}";
            // With the default empty format the result is an empty string. A format without {0}
            // drops the value, and a placeholder beyond {0} throws FormatException.
            return string.Format(StringFormat, result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
