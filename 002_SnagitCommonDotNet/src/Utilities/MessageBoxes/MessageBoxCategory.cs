namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// The area of the program a message box belongs to, used when searching the boxes.
    /// </summary>
    public enum MessageBoxCategory
    {
        Uncategorized,
        AssetStore,
        BatchConvert,
        Capture,
        Library,
        Licensing,
        Load,
        Ocr,
        Plugin,
        Printer,
        Recording,
        Save,
        Simplify,
        Stamp,
        Theme,
        Translation,
        VideoEditing,
        VideoFromImages,
        VideoRecovery
    }
}
