/*
 * Exception type for a profile that already exists; its three constructors only pass the message
 * and inner exception on to Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Profile
{
    public class ProfileAlreadyExistsException : Exception
    {
        public ProfileAlreadyExistsException() { }
        public ProfileAlreadyExistsException(string message) : base(message) { }
        public ProfileAlreadyExistsException(string message, Exception inner) : base(message, inner) { }
    }
}
