/*
 * Names registry subkey paths through Description attributes. Each path ends in a backslash, and
 * the last two differ only in their final numeric segment.
 */
namespace SnagitCommonDotNet.Registry
{
    public enum RegistryKeyPath
    {
        [System.ComponentModel.Description("Software\\ObsaDex\\")]
        ObsaDexRoot,
        [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\")]
        SnagitRoot,
        [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\21\\")]
        SnagitPreviousVersion,
        [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\22\\")]
        SnagitVersion
    }
}
