namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Each value but None names the style "MessageBox&lt;Name&gt;IconStyle" in CustomMessageBox.xaml.
    /// </summary>
    public enum CustomMessageBoxIconType
    {
        None,
        Alert,
        Error,
        Information,
        Question
    }
}
