/*
 * Defines an exception type whose three constructors hand their arguments straight to the matching
 * Exception constructors.
 */
using System;

namespace ObsaDex.CloudServices.Api
{
	public class MediaApiException : Exception
	{
		public MediaApiException()
			: base()
		{
		}
		public MediaApiException(string message)
			: base(message)
		{
		}
		public MediaApiException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
