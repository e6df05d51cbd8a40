/*
 * Describes an assessment and its questions. AssessmentModel can be filled field by field or built
 * from a CreateAssessmentResponseModel, which marks it unpublished and stamps the current UTC
 * time. Each AssessmentQuestion holds its answers and an optional correct index, compares by
 * value, and exposes that index as a single-bit mask string for choice questions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
   public class AssessmentModel
   {
      public Uri EditUrl { get; set; }
      public Uri ResultsUrl { get; set; }

      public DateTime? CreateDate { get; set; }
      public bool HasBeenPublished { get; set; }
      public string Id { get; set; }
      public string Title { get; set; }
      public Dictionary<int, List<AssessmentQuestion>> QuestionSets { get; set; }

      public bool IsGradable { get; set; }
      public bool CanEdit { get; set; }
      public string Email { get; set; }
      public string MediaUrl { get; set; }
      public bool RequireUserId { get; set; }
      public bool SendNightlyEmail { get; set; }
      public bool IsGraded { get; set; }
      public string MediaType { get; set; }
      public bool HasUnpublishedChanges { get; set; }
      public bool IncludeLinkToResultsServiceInEmail { get; set; }
      public string ObsaDexId { get; set; }
      public TimeSpan? Duration { get; set; }

      public AssessmentModel() { }
      /// <summary>
      /// Copies only Id and both URLs from the create result; title, question sets and the other
      /// flags keep their defaults.
      /// </summary>
      public AssessmentModel(CreateAssessmentResponseModel result)
      {
         Id = result.Id;
         HasBeenPublished = false;
         CreateDate = DateTime.UtcNow;
         EditUrl = result.EditUrl;
         ResultsUrl = result.ResultsUrl;
      }
   }

   public class AssessmentQuestion : IEquatable<AssessmentQuestion>
   {
      public int Id { get; set; }
      /// <summary>
      /// Json.NET writes and reads this as the enum member name rather than its number.
      /// </summary>
      [JsonConverter(typeof(StringEnumConverter))]
      public QuestionType Type { get; set; }
      public int ElapsedTimeMilliseconds { get; set; }
      public string Text { get; set; }
      public List<AssessmentAnswer> Answers { get; set; }
      public int? CorrectAnswerIndex { get; set; }
      public bool IsDeleted { get; set; }

      /// <summary>
      /// True at 17 or more answers; exactly 16 still counts as within the limit.
      /// </summary>
      public bool IsOverMaxNumberAnswers => Answers.Count > 16;

      public AssessmentQuestion()
      {
         Answers = new List<AssessmentAnswer>();
      }

      /// <summary>
      /// Gives an empty string for non-choice questions, "None" when no correct index is set, and
      /// otherwise 1 shifted left by the index, so index 3 gives "8".
      /// </summary>
      public string CorrectAnswerIndexBitShifted =>
         !HasChoices() ?
            string.Empty :
            CorrectAnswerIndex == null ?
               "None" :
               (CorrectAnswerIndex is int index ?
                  (1 << index) :
                  (int?)null).ToString();

      public bool HasChoices()
      {
         return Type == QuestionType.MultipleChoice || Type == QuestionType.TrueFalse;
      }

      /// <summary>
      /// Value equality over every field, with Answers compared in order by SequenceEqual, which
      /// uses AssessmentAnswer's own Equals; SequenceEqual throws if either Answers list is null.
      /// </summary>
      public bool Equals(AssessmentQuestion other)
      {
         if (other == null)
         {
            return false;
         }

         if (ReferenceEquals(this, other))
         {
            return true;
         }

         return
            Id == other.Id &&
            Type == other.Type &&
            ElapsedTimeMilliseconds == other.ElapsedTimeMilliseconds &&
            string.Equals(Text, other.Text) &&
            Answers.SequenceEqual(other.Answers) &&
            CorrectAnswerIndex == other.CorrectAnswerIndex &&
            IsDeleted.Equals(other.IsDeleted);
      }

   }
}
