/*
 * Exception type adding no members; its three constructors forward message and inner exception to
 * the Exception base unchanged.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class ThumbnailApiException : Exception
    {
        public ThumbnailApiException()
        {
        }

        public ThumbnailApiException(string message)
            : base(message)
        {
        }

        public ThumbnailApiException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
