/*
 * Carries the inputs for a new upload. The file name and the supporting-file fields are fixed at
 * construction. The multiplexing hint and the shared storage id can be set afterwards.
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
    public class NewUploadDetails
    {
        /// <summary>
        /// A plain upload; ParentId and SupportingFileType stay null.
        /// </summary>
        public NewUploadDetails(string fileName)
        {
            FileName = fileName;
        }
        /// <summary>
        /// Chains to the one-argument constructor so FileName is set first, then records the parent
        /// link and type, such as a SupportingFileType value.
        /// </summary>
        public NewUploadDetails(string fileName, string parentId, string supportingFileType)
            : this(fileName)
        {
            ParentId = parentId;
            SupportingFileType = supportingFileType;
        }

        /// <summary>
        /// Private setters keep these values fixed once the object is built.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Optional and settable at any time; it is null unless a caller assigns it.
        /// </summary>
        public IMultiplexingHint MultiplexingHint { get; set; }

        public string SharedStorageId { get; set; }

        public string ParentId { get; private set; }

        public string SupportingFileType { get; private set; }
    }
}
