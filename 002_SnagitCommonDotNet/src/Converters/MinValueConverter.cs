/*
 * Picks the smallest double among a multi-binding's values and drops values that are not boxed
 * doubles, such as ints. When no finite double is present it returns 0.0.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class MinValueConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = values?.OfType<double>();
            var canConvert = result?.Any( x => !double.IsNaN(x) && !double.IsInfinity(x) ) == true;
            if (!canConvert)
                return 0.0;
            // NaN is skipped: [5.0, NaN, 2.0] gives 2.0. Infinities do take part, so [3.0,
            // -Infinity] gives -Infinity.
            return result.Aggregate((current, value) => double.IsNaN(value) ? current : double.IsNaN(current) ? value : Math.Min(current, value));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
