/*
 * Exception type holding nothing beyond Exception itself; each constructor passes its message and
 * inner exception, when given, straight to the base.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class ResourceDoesNotExistException : Exception
    {
        public ResourceDoesNotExistException()
        {
        }

        public ResourceDoesNotExistException(string message)
            : base(message)
        {
        }

        public ResourceDoesNotExistException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
