using System;

namespace SnagitCommonDotNet.Outputs
{
  /// <summary>
  /// Adds a completion event because installation may run asynchronously.
  /// </summary>
  public interface IOutputInstaller : IOutputInstallerInterop
  {
    /// <summary>
    /// Event that is used to notify callers when the installer has done installing 
    /// any outputs. We needed an event since the it is sometimes asynchronous. 
    /// </summary>
    event EventHandler InstallationComplete;
  }
}
