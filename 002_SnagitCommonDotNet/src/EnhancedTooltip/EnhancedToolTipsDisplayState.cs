namespace SnagitCommonDotNet.EnhancedTooltip
{
  /// <summary>
  /// Enum of the possible things that are represented in our preferences.
  /// This enum is used in our preferences view model and the converter
  /// for the combo box in the view to and from the strings.
  /// </summary>
  public enum EnhancedToolTipsDisplayState
  {
    /// <summary>
    /// Converted to and from combo box strings, so renaming members affects that converter.
    /// </summary>
    VideoAndText,
    TextOnly
  }
}
