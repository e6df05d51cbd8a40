/*
 * Describes a plugin's installed version, latest known version and current update state.
 */
using System;

namespace SnagitCommonDotNet.Outputs.Updater
{
  public interface IOutputUpdateInfo
  {
    string PluginId { get; }

    Version CurrentVersion { get; }

    /// <summary>
    /// The latest version and the state are settable, while PluginId and CurrentVersion are
    /// read-only.
    /// </summary>
    Version LatestAvailableVersion { get; set; }

    UpdateState CurrentUpdateState { get; set; }
  }
}
