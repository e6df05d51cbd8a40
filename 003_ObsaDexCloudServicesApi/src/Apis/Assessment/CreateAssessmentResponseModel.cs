/*
 * Create result; AssessmentModel's constructor copies its Id and both URLs.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class CreateAssessmentResponseModel
   {
      public Uri EditUrl { get; set; }
      public Uri ResultsUrl { get; set; }
      public string Id { get; set; }
   }
}
