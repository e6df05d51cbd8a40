/*
 * Signals that the presentation service could not serve the request; deriving from
 * PresentApiException lets callers catch it along with the other API errors.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
    public class ServiceUnavailableException : PresentApiException
    {
        public ServiceUnavailableException()
        {
        }

        public ServiceUnavailableException(string message) : base(message)
        {
        }

        public ServiceUnavailableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
