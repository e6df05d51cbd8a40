namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Unset is first so a default-initialised value means the mode was never chosen.
    /// </summary>
    public enum ColorPickerMode
    {
        /// <summary>
        /// The value hasn't been set yet. It's starting from unitialized
        /// </summary>
        Unset,
        /// <summary>
        /// We're in a classic picker mode. Use the renderers actual
        /// default swatch colors.
        /// </summary>
        Classic,
        /// <summary>
        /// We're using the users' MyColors swatch as a list
        /// </summary>
        MyColors,
        /// <summary>
        /// The theme members cover colour picks made while editing theme settings.
        /// </summary>
        CustomColors,

        //Additional color use cases
        ThemeSettingColor,
        ThemeSelectingColor
    }
}
