/*
 * Marks an upload request whose format was rejected. It derives from StorageApiException, so
 * handlers that catch the base type also catch this one.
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
    /// Adds no members; only the type tells it apart from its base.
    /// </summary>
    public class RequestFormatException : StorageApiException
    {
        /// <summary>
        /// The three constructors pass through to the matching base constructors, keeping the
        /// message and inner exception.
        /// </summary>
        public RequestFormatException()
        {
        }
        public RequestFormatException(string message)
            : base(message)
        {
        }
        public RequestFormatException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
