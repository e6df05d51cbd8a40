namespace SnagitCommonDotNet
{
    /// <summary>
    /// Build numbers as sent to web pages; the values come from SnagitVersionConstants.
    /// </summary>
    public static class BuildConstants
    {
        /// <summary>
        /// The full version with build number, e.g. "22.1.0.20078".
        /// </summary>
        public const string VersionNumberInternal_Str = SnagitVersionConstants.CurrVersion;
    }
}
