/*
 * Presentation API error for a user who lacks authorization, catchable through its
 * PresentApiException base.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class UnauthorizedUserException : PresentApiException
    {
        public UnauthorizedUserException() { }

        public UnauthorizedUserException(string message) : base(message) { }

        public UnauthorizedUserException(string message, Exception inner) : base(message, inner) { }
    }
}
