/*
 * Marks a missing entity. Because it derives from PresentApiException, a catch for that type also
 * handles it.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	public class EntityNotFoundException : PresentApiException
	{
		public EntityNotFoundException() {}

		public EntityNotFoundException(string message) : base(message) {}

		public EntityNotFoundException(string message, Exception inner) : base(message, inner) {}
	}
}
