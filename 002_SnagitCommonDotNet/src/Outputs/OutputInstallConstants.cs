namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Marker files left in a plugin folder for the next start: install a pending plugin, or
    /// remove an uninstalled one.
    /// </summary>
    public static class OutputInstallConstants
    {
        public const string RequiresInstallMarkerFileName = "RequiresInstall.marker";
        public const string RequiresUninstallMarkerFileName = "RequiresUninstall.marker";
    }
}
