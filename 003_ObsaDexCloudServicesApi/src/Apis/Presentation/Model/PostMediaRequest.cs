/*
 * Media upload body whose JsonProperty attributes fix each wire name, mixing snake_case keys such
 * as is_review and date_recorded with camelCase file id keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class PostMediaRequest
    {
        [JsonProperty("thumbnails")]
        public List<ThumbnailInfo> Thumbnails { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so an unset coordinate stays null instead of defaulting to 0.
        /// </summary>
        [JsonProperty("latitude")]
        public float? Latitude { get; set; }

        [JsonProperty("longitude")]
        public float? Longitude { get; set; }

        [JsonProperty("is_review")]
        public bool IsReview { get; set; }

        /// <summary>
        /// Date is carried as a plain string; no format is applied here.
        /// </summary>
        [JsonProperty("date_recorded")]
        public string DateRecorded { get; set; }

        [JsonProperty("tags")]
        public string[] Tags { get; set; }

        [JsonProperty("xmpFileId")]
        public string XmpFileId { get; set; }

        [JsonProperty("posterFileId")]
        public string PosterFileId { get; set; }

        /// <summary>
        /// The property is SpriteFileId, but its JSON key is plural, spritesFileId.
        /// </summary>
        [JsonProperty("spritesFileId")]
        public string SpriteFileId { get; set; }
    }

}
