using System.Linq;

namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// Most operations are deferred until restart; DoPendingOutputOperations runs them immediately.
  /// </summary>
  public interface IOutputInstallerInterop
  {
    /// <summary>
    /// Install the given plugin package, prompting for permission/extracting files/etc.
    /// Should work from native or non native code.
    /// </summary>
    void InstallOutput(string packageFilePath, bool showUI);

    /// <summary>
    /// Given the path to a plugins id, load the installed plugin so snagit can interact with it.
    /// </summary>
    void LoadInstalledOutput(string pluginId);

    /// <summary>
    /// Immediately install or uninstall any outputs which are waiting to be installed
    /// or uninstalled. The typical installation/uninstallation is to do this after a 
    /// Snagit restart.
    /// 
    /// Should work from native or non native code.
    /// </summary>
    void DoPendingOutputOperations();

    /// <summary>
    /// Installs any outputs that are ready to install
    /// </summary>
    void InstallDefaultOutputs();

    /// <summary>
    /// Uninstall any outputs that are ready to uninstall
    /// </summary>
    void UninstallOutputs();

    /// <summary>
    /// Uninstall and remove an output 
    /// </summary>
    bool UninstallOutput(string pluginId, bool showUI);

    /// <summary>
    /// Show the installer permissions error dialog
    /// </summary>
    void ShowInstallPermissionsError();
  }
}
