/*
 * Names the string values for supporting-file kinds that can be passed to NewUploadDetails.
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
    public static class SupportingFileType
    {
        /// <summary>
        /// These are static readonly rather than const, so callers read the values at run time
        /// instead of copying them in at compile time.
        /// </summary>
        public static readonly string Thumbnail = "Thumbnail";
        /// <summary>
        /// The field is named Xmp, but its value is upper-case "XMP".
        /// </summary>
        public static readonly string Xmp = "XMP";
        public static readonly string EncodedMedia = "EncodedMedia";
    }
}
