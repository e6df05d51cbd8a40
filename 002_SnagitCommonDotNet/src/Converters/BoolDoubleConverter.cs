/*
 * Specializes the shared boolean-to-value converter base for double outputs.
 */
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolDoubleConverter : BoolToValueConverter<double>
    {
    }
}
