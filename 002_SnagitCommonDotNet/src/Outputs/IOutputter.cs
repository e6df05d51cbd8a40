/*
 * Declares asynchronous output of a document, plus cancellation and forced cleanup.
 */
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs
{
  public interface IOutputter
  {
    void CancelOutput();

    Task OutputAsync(ObsaDexOutput output, DocumentInfo docInfo);

    void ForceCleanupAfterOutput();
  }
}
