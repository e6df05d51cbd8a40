/*
 * Exception type adding nothing to Exception; its three constructors pass the message and inner
 * exception straight to the base class.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Errors
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException()
        {
        }

        public UnauthorizedException(string message) : base(message)
        {
        }

        public UnauthorizedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
