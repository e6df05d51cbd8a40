/*
 * Defines an exception that derives directly from Exception rather than from MediaApiException, so
 * a catch for either type never catches the other.
 */
using System;

namespace ObsaDex.CloudServices.Api
{
	public class MediaNotFoundException : Exception
	{
		public MediaNotFoundException()
			: base()
		{
		}
		public MediaNotFoundException(string message)
			: base(message)
		{
		}
		public MediaNotFoundException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
