/*
 * Derives from Exception directly rather than PresentApiException, so a catch on
 * PresentApiException will not intercept it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class UserAlreadyInGroupException : Exception
    {
        public UserAlreadyInGroupException() { }

        public UserAlreadyInGroupException(string message) : base(message) { }

        public UserAlreadyInGroupException(string message, Exception inner) : base(message, inner) { }
    }
}
