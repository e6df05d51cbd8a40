/*
 * Wraps a file dialog as settable properties and methods, so dialog use can be replaced in tests.
 */
namespace SnagitCommonDotNet.OfflineActivation.Wrappers
{
  public interface IFileDialogWrapper
  {
    string FileName { get; set; }

    string InitialDirectory { get; set; }

    string Filter { get; set; }

    int FilterIndex { get; set; }

    string Title { get; set; }

    /// <summary>
    /// FileNames is read-only, unlike FileName, so a caller can read the selections but cannot set
    /// them.
    /// </summary>
    string[] FileNames { get; }

    /// <summary>
    /// ShowDialog returns a plain bool, not a nullable result.
    /// </summary>
    bool ShowDialog();

    void ResetFileDialog();

    void CreateFileDialog();
  }
}
