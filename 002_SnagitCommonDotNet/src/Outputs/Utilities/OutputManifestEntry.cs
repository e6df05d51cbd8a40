namespace SnagitCommonDotNet.Outputs.Utilities
{
    using System;

    /// <summary>
    /// Holds data contained in an output manifest entry.
    /// </summary>
    internal struct OutputManifestEntry
    {
        /// <summary>
        /// String for plugin Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Version of the plugin, not Snagit version.
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Architecture version this plugin requires.
        /// </summary>
        public Version ArchitectureVersion { get; set; }

        /// <summary>
        /// Url for the package.
        /// </summary>
        public string PackageUrl { get; set; }
    }
}
