/*
 * Maps a number linearly from the input range onto the output range for data binding, and
 * ConvertBack maps it the other way. The four bounds are plain properties that default to 0..1 on
 * both sides, so an unconfigured converter returns each number unchanged.
 */
using System;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class DoubleMappingConverter : IValueConverter
    {
        double m_inputMax;
        public double InputMax
        {
            get { return m_inputMax;}
            set { m_inputMax = value; }
        }
        double m_inputMin;
        public double InputMin
        {
            get { return m_inputMin;}
            set { m_inputMin = value; }
        }
        double m_outputMin;
        public double OutputMin
        {
            get { return m_outputMin;}
            set { m_outputMin = value; }
        }
        double m_outputMax;
        public double OutputMax
        {
            get { return m_outputMax;}
            set { m_outputMax = value; }
        }

        public DoubleMappingConverter()
        {
            InputMax = OutputMax = 1;
            InputMin = OutputMin = 0;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing value.ToString() accepts boxed numbers and numeric strings alike. It uses
            // the current thread culture rather than the culture argument. Values that fail to
            // parse are returned as they came.
            if (!double.TryParse(value.ToString(), out var doubleValue))
            {
                return value;
            }

            // Example: with input 0..200 and output 0..1, the value 50 gives a fraction of 0.25,
            // so the result is 0.25. If InputMin equals InputMax, the division gives infinity or
            // NaN rather than throwing.
            var inPercent = (doubleValue - InputMin) / (InputMax - InputMin);
            return OutputMin  + inPercent * (OutputMax - OutputMin);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!double.TryParse(value.ToString(), out var doubleValue))
            {
                return value;
            }

            // This is the inverse of Convert: with the same 0..200 to 0..1 mapping, 0.25 becomes
            // 50 again.
            var inPercent = (doubleValue - OutputMin) / (OutputMax - OutputMin);
            return InputMin + inPercent * (InputMax - InputMin);
        }
    }
}
