using System.Collections.Generic;

namespace SnagitCommonDotNet.Outputs
{
  // common defines the accompanying service
  public interface IImportController
  {
    /// <summary>
    /// filePaths and fileNames are parallel lists from the importer identified by importerId.
    /// </summary>
    void ImportComplete(List<string> filePaths, List<string> fileNames, string importerId);
  }
}
