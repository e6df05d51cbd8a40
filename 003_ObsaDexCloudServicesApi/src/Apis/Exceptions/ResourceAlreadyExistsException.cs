/*
 * Exception type carrying no extra state; the three constructors forward an optional message and
 * inner exception unchanged to the Exception base.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class ResourceAlreadyExistsException : Exception
    {
        public ResourceAlreadyExistsException()
        {
        }

        public ResourceAlreadyExistsException(string message)
            : base(message)
        {
        }

        public ResourceAlreadyExistsException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
