/*
 * Serves as the common base exception for storage API failures. It adds nothing to Exception
 * beyond a distinct type to catch on.
 */
using System;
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
    /// RequestFormatException derives from this type, so catching StorageApiException also covers
    /// it.
    /// </summary>
    public class StorageApiException : Exception
    {
        public StorageApiException()
        {
        }
        public StorageApiException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Keeps the inner exception so the underlying cause is not lost.
        /// </summary>
        public StorageApiException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
