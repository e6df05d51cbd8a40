using System;
using System.Windows.Media;

namespace SnagitCommonDotNet.Converters
{
   /// <summary>
   /// Converts bool to brushes
   /// </summary>
   public class BoolToBrushConverter : System.Windows.Data.IValueConverter
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="BoolToBrushConverter"/> class.
      /// </summary>
      public BoolToBrushConverter()
      {
         // Both brushes start as empty solid brushes, so an unset brush is used instead of null.
         TrueBrush = new SolidColorBrush();
         FalseBrush = new SolidColorBrush();
      }

      /// <summary>Brush to be returned if the value is true.</summary>
      public Brush TrueBrush { get; set; }

      /// <summary>Brush to be returned if the value is false.</summary>
      public Brush FalseBrush { get; set; }

      /// <summary>Convert a boolean value to a brush.</summary>
      /// <param name="value">The bool value.</param>
      /// <param name="targetType">Must be of type Brush.</param>
      /// <param name="parameter">Not used.</param>
      /// <param name="culture">Not used.</param>
      /// <returns>A brush.</returns>
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // System.Convert.ToBoolean turns null into false but throws on strings other than
         // "True"/"False" and on types that cannot be converted.
         var theValue = System.Convert.ToBoolean(value);
         return theValue ? TrueBrush : FalseBrush;
      }

      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         throw new NotImplementedException();
      }
   }
}
