using System;

namespace ObsaDex.CloudServices.Api.Apis.Exceptions
{
	/// <summary>
	/// The server answered with a status the caller has no specific exception for.
	/// </summary>
	public class UnexpectedServerResponseException : Exception
	{
		public UnexpectedServerResponseException()
		{
		}

		public UnexpectedServerResponseException(string message) : base(message)
		{
		}

		public UnexpectedServerResponseException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
