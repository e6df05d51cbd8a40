/*
 * Data shape for graded assessment results: an identifier plus a list of instances, each holding a
 * taker's identity fields, numeric grade, and start and finish times. AssessmentResponses filters
 * and flattens these lists.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class AssessmentGradeResponseModel
   {
      public string Identifier { get; set; }
      public List<AssessmentInstance> Instances { get; set; }
   }

   public class AssessmentInstance
   {
      public string ObsaDexId { get; set; }
      public string Email { get; set; }
      public string DisplayName { get; set; }
      public string FirstName { get; set; }
      public string LastName { get; set; }
      public double Grade { get; set; }
      public System.DateTime StartTime { get; set; }
      public System.DateTime QuizFinishTime { get; set; }
   }
}
