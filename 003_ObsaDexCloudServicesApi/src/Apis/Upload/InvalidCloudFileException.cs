/*
 * Exception type for invalid cloud files; since it derives from StorageApiException, handlers
 * catching that base also receive it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
  public class InvalidCloudFileException : StorageApiException
  {
    public InvalidCloudFileException() { }

    public InvalidCloudFileException(string message) : base(message) { }

    public InvalidCloudFileException(string message, Exception inner) : base(message, inner) { }
  }
}
