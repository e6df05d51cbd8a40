/*
 * General exception for invalid data. It derives directly from Exception, so PresentApiException
 * handlers don't catch it.
 */
using System;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
	public class InvalidDataException : Exception {
		public InvalidDataException() {
		}

		public InvalidDataException(string message)
			: base(message) {
		}

		public InvalidDataException(string message, Exception innerException)
			: base(message, innerException) {
		}

		/// <summary>
		/// Lets the exception be restored through runtime serialization.
		/// </summary>
		protected InvalidDataException(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}
	}
}
