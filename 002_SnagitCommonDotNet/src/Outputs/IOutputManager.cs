/*
 * Declares lookups of outputs by id, a document type check, and refresh and commit of the output
 * options kept in the registry.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace SnagitCommonDotNet.Outputs
{
  public interface IOutputManager
  {
    OutputsViewModel ViewModel { get; }

    string GetOutputTitleById(string pluginId);

    OutputViewModel GetOutputVmById(string outputId);

    bool IdSupportsDocType(string outputId, DocumentShareType docType);

    /// <summary>
    /// Refresh and commit go together: refresh loads the registry options and commit writes them
    /// back.
    /// </summary>
    void RefreshRegistryOutputOptions();

    void CommitRegistryOutputOptions();

    string ConvertIdToOutputId(string id);
  }
}
