/*
 * Request body for creating an asset. The start and end times reach JSON as strings, while the
 * DateTime properties behind them are ignored by the serializer.
 */
namespace ObsaDex.CloudServices.Api.Models.AssetService
{
    using Newtonsoft.Json;
    using System;
    using System.Globalization;

    public class CreateAssetRequest
    {
        public string CollectionName { get; set; }
        public string Name { get; set; }
        public bool IsTextContent { get; set; }

        public string Start
        {
            get
            {
                // Formats with the invariant culture, while the setter parses with the current
                // culture, so values may not round-trip under other cultures.
                return StartDate.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // Throws FormatException on text it cannot parse and ArgumentNullException on
                // null.
                StartDate = DateTime.Parse(value);
            }
        }

        public string End
        {
            get
            {
                return EndDate.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                EndDate = DateTime.Parse(value);
            }
        }

        [JsonIgnore]
        public DateTime StartDate { get; set; }

        [JsonIgnore]
        public DateTime EndDate { get; set; }
        public string Content { get; set; }
    }
}
