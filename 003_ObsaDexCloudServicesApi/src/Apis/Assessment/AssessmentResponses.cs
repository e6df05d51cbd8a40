/*
 * Wraps a list of grade responses and answers lookups over it. Each lookup keeps a response whose
 * first instance matches, then returns all of that response's instances flattened, so later
 * instances are included without being checked.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class AssessmentResponses
   {
      private readonly List<AssessmentGradeResponseModel> assessmentResponses;

      public AssessmentResponses(List<AssessmentGradeResponseModel> assessmentResponses)
      {
         this.assessmentResponses = assessmentResponses;
      }

      /// <summary>
      /// Email comparison is ordinal and case-sensitive, and responses with no instances are
      /// skipped.
      /// </summary>
      public List<AssessmentInstance> GetResponsesByEmail(string email)
      {
         return
            assessmentResponses
               .Where(a => a.Instances.Any() && a.Instances.First().Email == email)
               .SelectMany(a => a.Instances)
               .ToList();
      }

      /// <summary>
      /// Uses the same first-instance match as the email lookup, here on ObsaDexId.
      /// </summary>
      public List<AssessmentInstance> GetResponsesByObsaDexId(string tscId)
      {
         return
            assessmentResponses
               .Where(a => a.Instances.Any() && a.Instances.First().ObsaDexId == tscId)
               .SelectMany(a => a.Instances)
               .ToList();
      }

      public IEnumerable<string> GetIdentifiers()
      {
         return assessmentResponses.Select(assessmentGradeResponseModel => assessmentGradeResponseModel.Identifier).ToList();
      }
   }
}
