/// <summary>
/// Build strings taken from the version constants.
/// </summary>
internal static class BuildConstants
{
    /// <summary>
    /// The full internal version, e.g. "22.1.0.20078".
    /// </summary>
    public const string VersionNumberInternal_Str = SnagitVersionConstants.CurrVersion;
}
