namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// The interop for the outputter class
  /// </summary>
  public interface IOutputterInterop
  {
    /// <summary>
    /// The method outputs a document via the document info flyout.
    /// Called by the plugins and most developers never need this interface, if
    /// the developer is using the document info flyout.
    /// </summary>
    void OutputAsync(string id, DocumentInfo docInfo);

    // If a plugin module fails to handle an output action (for whatever reason), we have to manually clean it up.
    void ForceCleanupAfterOutput();
  }
}
