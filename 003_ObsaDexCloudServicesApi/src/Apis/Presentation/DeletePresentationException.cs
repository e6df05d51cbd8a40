/*
 * An exception type for failed presentation deletes. It derives straight from Exception, not from
 * PresentApiException.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	public class DeletePresentationException : Exception
	{
		public DeletePresentationException() {}

		public DeletePresentationException(string message) : base(message) {}

		public DeletePresentationException(string message, Exception inner) : base(message, inner) {}
	}
}
