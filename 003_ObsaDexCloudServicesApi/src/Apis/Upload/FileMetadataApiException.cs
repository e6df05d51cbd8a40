/*
 * Default exception for metadata request failures that HandleRequestError maps to no more specific
 * type.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
  public class FileMetadataApiException : Exception
  {
    public FileMetadataApiException() { }

    public FileMetadataApiException(string message) : base(message) { }

    public FileMetadataApiException(string message, Exception inner) : base(message, inner) { }
  }
}
