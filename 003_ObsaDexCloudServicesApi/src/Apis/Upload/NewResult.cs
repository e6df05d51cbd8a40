/*
 * Holds the two string values returned when an item upload succeeds. Serializers that honor the
 * data-contract attributes read and write them under the lower-camel keys below rather than under
 * the property names.
 */
using System.Net.Http;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using ObsaDex.CloudServices.Api.Common;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Runtime.Serialization.Json;
using ObsaDex.CloudServices.Api.Apis.Upload;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    /// <summary>
    /// Schema for a successful request to upload an item.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class NewResult
    {
        /// <summary>
        /// Bound to the key "fileId"; the property stays null if that key is missing.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name ="fileId")]
        public string FileId {get; set;}
        /// <summary>
        /// Bound to the key "fileUri"; like FileId, it is a plain string with no URI checks.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name ="fileUri")]
        public string FileUri {get; set;}
    }

}
