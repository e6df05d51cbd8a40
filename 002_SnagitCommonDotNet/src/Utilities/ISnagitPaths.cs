/*
 * Every member except OldSettingsDirectories is a read-only string path. Settings and roaming data
 * each come as a general path and a MajorSpecific path.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The product's settings, plugin, template and font folders.
    /// </summary>
    public interface ISnagitPaths
    {
        string UserSettingsDirectory { get; }
        string UserSettingsDirectoryMajorSpecific { get; }
        string AppDataRoamingSnagitDirectory { get; }
        string AppDataRoamingSnagitDirectoryMajorSpecific { get; }
        string IdentityCacheDirectory { get; }
        string OutputInstallRootDirectory { get; }
        string OutputInstallDirectory { get; }
        string DefaultOutputsDirectory { get; }
        string DefaultTemplatesDirectory { get; }
        string UserTemplatesDirectory { get; }
        string CustomFontsDirectory { get; }
        /// <summary>
        /// This is the only member that gives several folders rather than one path.
        /// </summary>
        IReadOnlyCollection<string> OldSettingsDirectories { get; }
    }
}
