namespace SnagitCommonDotNet.ObsaDexServerEnvironment
{
    /// <summary>
    /// This enum is used to indicate which environment the client
    ///     should connect to when making web method calls.
    /// </summary>
    public enum ServerEnvironment
    {
        /// <summary>
        /// IntItem.ServerEnvironment stores these as numbers, so the order of these members must
        /// stay as it is.
        /// </summary>
        Dev,
        Stage,
        Live
    }
}
