using System.Collections.Generic;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Resolver
{
  /// <summary>
  /// Discovers exported extensibility features in plug-in directories; await the task before
  /// relying on the features.
  /// </summary>
  public interface IFeatureResolver
  {
    /// <summary>
    /// Uses reflection to (safely) resolve features asynchronously from the given directories contents.
    /// This will catch all the features that are specified `ObsaDex.ExtensibilityFramework.IFeature` interface
    /// This only works for features in dll's that are used with TSSR Extensibility Framework.
    /// You must have a cs file with the `ObsaDex.ExtensibilityFramework.Export` ability such as:
    /// `
    /// [Export(typeof(ISommeFeature))]
    /// public SomeFeatureTypeName : IFeature
    /// {
    /// }
    /// </summary>
    Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories);

    /// <summary>
    /// Identical to `ResolveFeaturesInDirectoriesAsync` except this takes a single directory instead
    /// of a list of directories.
    /// </summary>
    Task ResolveFeaturesInDirectoryAsync(string directory);
  }
}
