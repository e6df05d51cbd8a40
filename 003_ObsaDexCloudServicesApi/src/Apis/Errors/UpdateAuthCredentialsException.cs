/*
 * Exception type with no state of its own; the empty, message and message-plus-inner constructors
 * each forward their arguments unchanged to Exception.
 */
using System;
using System.Security.Permissions;

namespace ObsaDex.CloudServices.Api.Apis.Errors
{
    public class UpdateAuthCredentialsException : Exception
    {
        public UpdateAuthCredentialsException()
        {
        }

        public UpdateAuthCredentialsException(string message) : base(message)
        {
        }

        public UpdateAuthCredentialsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
