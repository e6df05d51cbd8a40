/*
 * Exception type with no fields; its empty, message and message-with-inner constructors simply
 * call the matching Exception constructor.
 */
namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
    using System;

    public class IdNotFoundException : Exception
    {
        public IdNotFoundException()
        {
        }

        public IdNotFoundException(string message)
            : base(message)
        {
        }

        public IdNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
