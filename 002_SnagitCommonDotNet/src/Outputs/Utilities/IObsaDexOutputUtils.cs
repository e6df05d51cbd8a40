/*
 * Declares helpers that fetch an output's icon or icon path and check whether a plugin's
 * architecture version can be used.
 */
using System;
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
  public interface IObsaDexOutputUtils
  {
    BitmapSource GetIconForOutput(ObsaDexOutput output);

    string GetIconLocationForOutput(string outputId);

    /// <summary>
    /// The out parameter pluginIsNewer tells the caller whether the plugin's version is newer, as
    /// well as whether it is usable.
    /// </summary>
    bool SnagitCanUseThisArchitectureVersion(Version architectureVersion, out bool pluginIsNewer);
  }
}
