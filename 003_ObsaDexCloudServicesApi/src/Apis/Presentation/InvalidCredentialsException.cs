/*
 * Exception for rejected credentials; as a PresentApiException subtype, it is also caught by
 * handlers for PresentApiException.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	public class InvalidCredentialsException : PresentApiException
	{
        public InvalidCredentialsException() { }
        public InvalidCredentialsException( string message ) : base( message ) { }
        public InvalidCredentialsException( string message, Exception inner ) : base( message, inner ) { }
	}
}
