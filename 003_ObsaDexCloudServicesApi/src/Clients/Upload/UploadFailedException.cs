/*
 * Signals a failed upload, with constructors that pass no message, a message, or a message and
 * inner cause to Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class UploadFailedException : Exception
    {
        public UploadFailedException() : base()
        {
        }

        public UploadFailedException(string message) : base(message)
        {
        }

        public UploadFailedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
