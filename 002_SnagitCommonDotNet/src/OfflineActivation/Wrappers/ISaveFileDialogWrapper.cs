namespace SnagitCommonDotNet.OfflineActivation.Wrappers
{
    /// <summary>
    /// A file dialog whose CreateFileDialog makes a save dialog.
    /// </summary>
    public interface ISaveFileDialogWrapper : IFileDialogWrapper
    {
    }
}
