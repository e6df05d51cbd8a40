/*
 * Holds one user's response to a survey, as stored in the local answers file and sent onward. It
 * carries the English question and answer text and the user-analytics identifiers copied from the
 * survey.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace SnagitCommonDotNet.Survey.Model
{
   public class SurveyAnswer
   {
      public SurveyAnswer()
      {
      }

      public SurveyAnswer(Survey survey, bool isSkipped = false, bool isTrialMode = false, AnswerSaveState saveState = AnswerSaveState.Undefined)
      {
         // An invalid survey leaves every property at its default.
         if (!survey.IsValid())
         {
            return;
         }

         SurveyId = survey.Id;
         QuestionText = survey.QuestionEn;
         UserAnalyticsQuestionId = survey.UserAnalyticsQuestionId;

         // Selected is an index into the answer arrays. With -1, or with a skipped survey, both
         // answer texts stay null.
         if (!isSkipped && survey.Selected > -1)
         {
            AnswerText = survey.AnswersEn?[survey.Selected];
            UserAnalyticsAnswerText = survey.AnswersUserAnalytics?[survey.Selected];
         }

         SendToApiServer = survey.SendToApiServer;
         SaveState = saveState;
         IsSkipped = isSkipped;
         IsTrialMode = isTrialMode;
      }

      public string SurveyId { get; set; }

      public string QuestionText { get; set; }

      public string AnswerText { get; set; }

      public string UserAnalyticsQuestionId { get; set; }

      public string UserAnalyticsAnswerText { get; set; }

      public bool SendToApiServer { get; set; }

      public bool IsSkipped { get; set; }

      public bool IsTrialMode { get; set; }

      /// <summary>
      /// With Populate, an answer read from JSON that has no SaveState gets Undefined.
      /// </summary>
      [DefaultValue(AnswerSaveState.Undefined)]
      [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
      public AnswerSaveState SaveState { get; set; }
   }
}
