/*
 * Maps booleans to text, filling the base converter's true and false values from localized
 * resource strings.
 */
using SnagitCommonDotNetRes;
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolStringConverter : BoolToValueConverter<string>
    {
        public BoolStringConverter()
        {
            TrueValue = Resources.String_True;
            FalseValue = Resources.String_False;
        }
    }
}
