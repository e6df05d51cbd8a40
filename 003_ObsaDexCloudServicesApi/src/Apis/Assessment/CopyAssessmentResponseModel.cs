/*
 * Copy result: the assessment Id with its edit and results URLs.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class CopyAssessmentResponseModel
   {
      public Uri EditUrl { get; set; }
      public Uri ResultsUrl { get; set; }
      public string Id { get; set; }
   }
}
