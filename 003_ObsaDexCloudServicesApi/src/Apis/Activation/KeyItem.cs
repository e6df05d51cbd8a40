using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObsaDex.CloudServices.Api.Apis.Activation
{
    /// <summary>
    /// What a key unlocks: the product by name, its version and the kind of license.
    /// </summary>
    public class KeyItem
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public LicenseType LicenseType { get; set; }

        public string Product { get; set; }

        public string Version { get; set; }

        public bool IsCounterfeitKey { get; set; }
    }
}
