namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// OutputInProgress is set by the outputter, not the output manager; VideoDocumentBeingOutput is
  /// null for non-video documents.
  /// </summary>
  public interface ISharingStateInterop
  {
    /// <summary>
    /// Gets or sets the current document share type, i.e. image, animated, or multipart outputs.
    /// </summary>
    DocumentShareType CurrentDocumentShareType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not the finish presets is visible.
    /// </summary>
    bool FinishPresetVisible { get; set; }

    /// <summary>
    /// Gets a value indicating whether or not the activate output action is in-progress.
    /// This gets set/reset from the outputter class, so be sure it's being used there instead
    /// of the output manager.
    /// </summary>
    bool OutputInProgress { get; }

    /// <summary>
    /// Gets the file path for the document that is currently being output if it's
    /// a video doc.  Otherwise, it returns null if trying to output a non-video
    /// doc.
    /// </summary>
    string VideoDocumentBeingOutput { get; }
  }
}
