using System.Collections.Generic;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Updater
{
  /// <summary>
  /// Check, then update; CanUpdateOutputs is false when this version of Snagit is not yet supported
  /// by the output.
  /// </summary>
  public interface IOutputUpdater
  {
    /// <summary>
    /// Check each output for available updates. If there is an update, tell the dialog
    /// to give visual display that there is an update
    /// </summary>
    Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs);

    /// <summary>
    /// Update the passed output
    /// </summary>
    Task UpdateOutputAsync(IOutputUpdateInfo output);

    /// <summary>
    /// In some cases we won't allow updating because running a newer version of Snagit that the Output doesn't
    /// yet support.  Once the output has been updated to a version that supports the Snagit version then
    /// updating will be allowed.
    /// </summary>
    /// <returns>True if the outputs can be updated, false if we should show a dialog that updating is not allowed</returns>
    bool CanUpdateOutputs();
  }
}
