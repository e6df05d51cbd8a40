/*
 * An exception type for failed presentation reads. Like the delete exception, it derives straight
 * from Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	public class GetPresentationException : Exception
	{
		public GetPresentationException() { }

		public GetPresentationException(string message) : base(message) { }

		public GetPresentationException(string message, Exception inner) : base(message, inner) { }
	}
}
