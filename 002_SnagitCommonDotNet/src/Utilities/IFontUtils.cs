/*
 * A most-recently-used list of family names, the available family names, building a FontFamily
 * from a name, and a symbol-font test.
 */
using System.Collections.Generic;
using System.Windows.Media;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.Utilities
{
    public interface IFontUtils
    {
        ObservableMruList<string> RecentFontFamilies { get; }
        IReadOnlyCollection<string> AvailableFontFamilies { get; }

        FontFamily CreateFontFamily( string fontFamily );
        bool IsSymbolFont( FontFamily fontFamily );
    }
}
