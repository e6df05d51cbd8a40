/*
 * A color list with a format version; Json.NET reads and writes the list under the "My Colors"
 * key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
    public class MyColors
    {
        public float Version { get; set; } = 1.0f;

        [JsonProperty( "My Colors" )]
        public List<Color> Colors;
    }
}
