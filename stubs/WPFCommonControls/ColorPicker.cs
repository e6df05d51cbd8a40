// Stand-in for the maker's WPFCommonControls library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    /// The colour picker's settings shared by all pickers: the mode they start in and the
    /// user's own swatches.
    /// </summary>
    public static class ColorPicker
    {
        private static List<Color> s_myColorsSwatches = new List<Color>();

        public static event EventHandler MyColorsSwatchesChanged;

        /// <summary>
        /// The mode pickers start in; the caller passes a value of its own mode enum.
        /// </summary>
        public static Enum DefaultMode { get; private set; }

        public static IEnumerable<Color> MyColorsSwatches => s_myColorsSwatches;

        public static void SetDefaultMode(Enum mode)
        {
            DefaultMode = mode;
        }

        public static void SetMyColors(List<Color> colors)
        {
            s_myColorsSwatches = new List<Color>(colors);
            MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
