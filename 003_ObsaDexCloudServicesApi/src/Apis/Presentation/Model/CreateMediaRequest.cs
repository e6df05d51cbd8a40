using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    /// <summary>
    /// Both enums are sent by name through StringEnumConverter rather than as numbers, so renaming
    /// a MediaPrivacy or TranscriptionOption member changes the request. An enum property left
    /// unset is still sent, holding its type's default value.
    /// </summary>
    [DataContract]
    public class CreateMediaRequest
    {
        /// <summary>
        /// The desired media's title
        /// </summary>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// The parent folder hash provided from the POST folder API response or other folder related endpoint.
        /// </summary>
        [DataMember(Name = "parentFolderHash")]
        public string ParentFolderHash { get; set; }

        /// <summary>
        /// The desired privacy setting.
        /// </summary>
        [DataMember(Name = "privacy")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MediaPrivacy Privacy { get; set; }

        /// <summary>
        /// The desired transcription option.
        /// </summary>
        [DataMember(Name = "transcriptionOption")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TranscriptionOption TranscriptionOption { get; set; }

        /// <summary>
        /// The uploaded File's "FileId" as provided by the Files API's GetFileDescriptor endpoint.
        /// </summary>
        [DataMember(Name = "mediaFileId")]
        public string MediaFileId { get; set; }

        /// <summary>
        /// A Media description. The description can support markdown.
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }
    }
}
