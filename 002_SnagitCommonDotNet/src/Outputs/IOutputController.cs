using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace SnagitCommonDotNet.Outputs
{
  // common defines the accompanying service
  [SecurityCritical]
  public interface IOutputController
  {
    /// <summary>
    /// Hooks for plugins to call into the host around output install and use.
    /// </summary>
    bool PrepareScreencast();

    void NotifyOutputInstalled(string outputId);

    void TryToRestartSnagit();

    string GetOutputManifestUrl();

    /// <summary>
    /// Records use of the given output.
    /// </summary>
    void TrackOutput(string outputId);

    /// <summary>
    /// Verifies that a plugin dll's signing state is valid.
    /// </summary>
    /// <param name="dllPath">the path to the dll</param>
    /// <returns>true if the signing state is valid, else false.</returns>
    bool VerifySignature(string dllPath);
  }
}
