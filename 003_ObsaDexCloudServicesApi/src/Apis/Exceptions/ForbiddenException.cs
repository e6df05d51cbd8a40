/*
 * Exception type with no members beyond three constructors that pass message and inner exception
 * to Exception.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class ForbiddenException : Exception
    {
        public ForbiddenException()
        {
        }

        public ForbiddenException(string message)
            : base(message)
        {
        }

        public ForbiddenException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
