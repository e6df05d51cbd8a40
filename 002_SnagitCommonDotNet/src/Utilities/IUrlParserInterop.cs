using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Lets the native host take a URL apart; malformed input gives empty results.
    /// </summary>
    public interface IUrlParserInterop
    {
        string Scheme( string url );
        string Host( string url );
        string Path( string url );
        /// <summary>
        /// Each entry is "name=value".
        /// </summary>
        List<string> QueryParameters( string url );
    }
}
