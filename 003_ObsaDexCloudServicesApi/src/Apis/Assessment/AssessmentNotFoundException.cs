/*
 * Subtype of AssessmentApiException with the same three constructors, letting callers catch it
 * separately from other assessment errors.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class AssessmentNotFoundException : AssessmentApiException
   {
      public AssessmentNotFoundException() { }

      public AssessmentNotFoundException(string message) : base(message) { }

      public AssessmentNotFoundException(string message, Exception inner) : base(message, inner) { }
   }
}
