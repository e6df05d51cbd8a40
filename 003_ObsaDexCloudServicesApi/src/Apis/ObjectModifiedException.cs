/*
 * Defines an exception type that only forwards an optional message and inner exception to
 * Exception.
 */
namespace ObsaDex.CloudServices.Api.Apis
{
	using System;
	
	public class ObjectModifiedException : Exception
	{
		public ObjectModifiedException() 
		{ }

		public ObjectModifiedException(string message) : base(message) 
		{ }

		public ObjectModifiedException(string message, Exception inner) : base(message, inner) 
		{ }
	}
}
