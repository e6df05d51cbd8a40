/*
 * Common base for presentation API errors, so one catch covers subclasses such as
 * ServiceUnavailableException and UnauthorizedUserException.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class PresentApiException : Exception
    {
        public PresentApiException() { }

        public PresentApiException(string message) : base(message) { }

        public PresentApiException(string message, Exception inner) : base(message, inner) { }
    }
}
