/*
 * Base exception for assessment API failures; each constructor passes its message and inner
 * exception straight to Exception.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class AssessmentApiException : Exception
   {
      public AssessmentApiException() { }

      public AssessmentApiException(string message) : base(message) { }

      public AssessmentApiException(string message, Exception inner) : base(message, inner) { }
   }
}
