/*
 * Exception type holding no extra data; each of its three constructors hands the given message and
 * inner exception directly to Exception.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class DeserializationFailureException : Exception
    {
        public DeserializationFailureException()
        {
        }

        public DeserializationFailureException(string message)
            : base(message)
        {
        }

        public DeserializationFailureException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
