using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Information about the Xmp/poster files wrapped in a json serializable object.
    /// </summary>
    [DataContract]
    public class CompleteMediaRequest
    {
        /// <summary>
        /// The "mediaFileId" as returned by the CreateMediaRequest Endpoint
        /// </summary>
        [DataMember(Name = "mediaFileId")]
        public string MediaFileId { get; set; }

        /// <summary>
        /// The uploaded poster's fileId as returned by the GetFileDescriptor endpoint.
        /// </summary>
        [DataMember(Name = "posterFileId")]
        public string PosterFileId { get; set; }

        /// <summary>
        /// The uploaded xmp's fileId as returned by the GetFileDescriptor endpoint.
        /// </summary>
        [DataMember(Name = "xmpFileId")]
        public string XmpFileId { get; set; }

        /// <summary>
        /// The sprites file id
        /// </summary>
        [DataMember(Name = "spritesFileId")]
        public string SpritesFileId { get; set; }

        /// <summary>
        /// An optional description of the media. Can be markdown
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets the string representation of this instance, useful for debug logging
        /// </summary>
        /// <returns>The object converted to a json string</returns>
        public override string ToString()
        {
            // Json.NET honours the DataContract and DataMember attributes, so this output uses the
            // same camel-case names as the request body, such as mediaFileId. Null ids and a null
            // description are written as null rather than left out, so unset fields still show up
            // in the log.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }
    }
}
