namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// Call VerifyPluginPackage before loading any path returned below; it errors on bad signing.
    /// </summary>
    public interface IPluginMetadataReader
    {
        /// <summary>
        /// Verifies that the plugin signing states are OK; error, if not
        /// </summary>
        void VerifyPluginPackage();

        string GetPluginId();
        string GetMainPluginDllPath();
        string[] GetAllPluginDllPaths();
    }
}
