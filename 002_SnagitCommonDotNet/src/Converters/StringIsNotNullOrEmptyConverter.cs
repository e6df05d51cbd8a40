/*
 * Turns a bound value into a bool that is true only for a non-empty string, optionally negated,
 * and converts one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    [ValueConversion(typeof(string), typeof(bool))]
    public sealed class StringIsNotNullOrEmptyConverter : DependencyObject, IValueConverter
    {
        /// <summary>
        /// Invert is a dependency property, so XAML can bind it as well as set it; it defaults to
        /// false.
        /// </summary>
        public bool Invert
        {
            get { return (bool)GetValue(InvertProperty); }
            set { SetValue(InvertProperty, value); }
        }

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values count as empty, so null or the number 5 gives false, or true when
            // Invert is set.
            bool retVal = value is string str && !string.IsNullOrEmpty(str);
            return Invert ? !retVal : retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion IValueConverter Members


        public static readonly DependencyProperty InvertProperty = DependencyProperty.Register("Invert", typeof(bool), typeof(StringIsNotNullOrEmptyConverter), new PropertyMetadata(false));
    }
}
