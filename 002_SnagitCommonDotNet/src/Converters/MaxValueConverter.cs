using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    /// <summary>
    /// Returns the largest finite-capable double among its inputs; the single-value form compares
    /// the value with the converter parameter.
    /// </summary>
    public class MaxValueConverter : IValueConverter, IMultiValueConverter
    {
        #region Implementation of IValueConverter
        /// <summary>
        /// Converts a value by comparing it with the parameter.
        /// </summary>
        /// <param name="value">The double to compare.</param>
        /// <param name="targetType">The output type.</param>
        /// <param name="parameter">The double to compare with.</param>
        /// <param name="culture">Unused.</param>
        /// <returns>The largest of the two values</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is passed as a second element, so it only takes part when it is a
            // boxed double. A string parameter written in XAML is left out by OfType<double>.
            return Convert(new[]{value, parameter}, targetType, parameter, culture);
        }

        /// <summary>
        /// Not supported since this conversion should only be one way.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">Unused.</param>
        /// <param name="culture">Unused.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Implementation of IMultiValueConverter
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-double values, including null and strings, are silently dropped.
            var result = values?.OfType<double>();
            // Gives 0.0 when no input is a finite number, e.g. all NaN or an empty array.
            var canConvert = result?.Any( x => !double.IsNaN(x) && !double.IsInfinity(x) ) == true;
            if (!canConvert )
                return 0.0;
            // NaN values are skipped. Infinities still take part once a finite value exists, so
            // {1, +Infinity} gives +Infinity.
            return result.Aggregate((current, value) => double.IsNaN(value) ? current : double.IsNaN(current) ? value : Math.Max(current, value));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
