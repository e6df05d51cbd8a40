/*
 * Describes an upload whose content comes from a URL. It has no constructor, so every property
 * starts null and callers fill in what they need.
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
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    public class NewUploadFromUrlDetails
    {
        /// <summary>
        /// Not checked here; any string, including null, is accepted.
        /// </summary>
        public string FileUrl { get; set; }

        public IMultiplexingHint MultiplexingHint { get; set; }

        public string ContentType { get; set; }

        public string FileName { get; set; }
    }
}
