/*
 * Moves one survey answer through a chain of save states: Undefined, then SavedLocally, then
 * SavedToUserAnalytics, then Complete. Each step is recorded in the local answers store before the
 * next is tried. The stored state, not the one on the answer, decides where a call resumes.
 * Repeating SaveAnswer, as SyncToRemote does for every stored answer that wasn't skipped,
 * therefore retries only the steps that have not yet succeeded. The returned state shows how far
 * the answer got.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Linq;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class SurveyPersistence : ISurveyPersistence
   {
      public SurveyPersistence(ILocalSettings localSettings, IUserAnalytics userAnalytics, IWebApi webApi)
      {
         mLocalSettings = localSettings;
         mUserAnalytics = userAnalytics;
         mWebApi = webApi;
      }

      public virtual AnswerSaveState SaveAnswer(SurveyAnswer answer)
      {
         // The stored state overrides whatever the caller set, so a new answer starts at Undefined
         // and a known one resumes where it stopped.
         answer.SaveState = mLocalSettings.GetSaveState(answer.SurveyId);

         if (answer.SaveState == AnswerSaveState.Complete)
         {
            return answer.SaveState;
         }

         if (answer.SaveState == AnswerSaveState.Undefined)
         {
            bool savedLocally = SaveAnswerLocally(answer);
            if (!savedLocally)
            {
               return answer.SaveState;
            }
         }

         // When a survey is skipped, we don't send it to fabric service or user analytics - Just return the SaveState.
         if (answer.IsSkipped)
         {
            return answer.SaveState;
         }

         // If SendToApiServer is false, this step leaves the state at SkippedToUserAnalytics. No
         // later branch matches that state, so no web post is made and SkippedToUserAnalytics is
         // returned.
         if (answer.SaveState == AnswerSaveState.SavedLocally)
         {
            bool savedToUserAnalytics = SaveAnswerToUserAnalytics(answer);
            if (!savedToUserAnalytics)
            {
               return answer.SaveState;
            }
         }

         if (answer.SaveState == AnswerSaveState.SavedToUserAnalytics)
         {
            // The result is ignored; a failed post leaves SaveState at SavedToUserAnalytics for
            // the next attempt.
            SaveAnswerToFabricApi(answer);
            return answer.SaveState;
         }

         // SaveState should be Complete, but if the attempt to POST to the fabric service failed, it could be SavedToUserAnalytics.
         return answer.SaveState;
      }

      public bool SyncToRemote()
      {
         // Returns false only when the store gives back no list; failures while saving individual
         // answers do not change the result.
         var allAnswers = mLocalSettings.GetAnswers()?.Where(x => x != null && !x.IsSkipped);
         if (allAnswers == null)
         {
            return false;
         }

         foreach (var answer in allAnswers)
         {
            SaveAnswer(answer);
         }

         return true;
      }

      private bool SaveAnswerLocally(SurveyAnswer answer)
      {
         AnswerSaveState state = AnswerSaveState.SavedLocally;
         // The state is set before the write so the stored answer carries it; a failed write puts
         // it back to Undefined.
         answer.SaveState = state;
         var localSave = mLocalSettings.SaveAnswer(answer);
         if (localSave)
         {
            return true;
         }

         answer.SaveState = AnswerSaveState.Undefined;
         return false;
      }

      private bool SaveAnswerToUserAnalytics(SurveyAnswer answer)
      {
         // The target state depends on SendToApiServer. If the store already holds that state,
         // tracking is not repeated.
         AnswerSaveState state = answer.SendToApiServer ? AnswerSaveState.SavedToUserAnalytics : AnswerSaveState.SkippedToUserAnalytics;
         var savedAnswerState = mLocalSettings.GetSaveState(answer.SurveyId);
         if (savedAnswerState == state)
         {
            return true;
         }

         // The local state moves forward only after tracking succeeds, and this step's result is
         // whether that local write succeeded.
         var saveUserAnalytics = mUserAnalytics.TrackAnswer(answer.UserAnalyticsQuestionId, answer.UserAnalyticsAnswerText);
         if (saveUserAnalytics)
         {
            answer.SaveState = state;
            var localSave = mLocalSettings.SetSaveState(answer, state);
            return localSave;
         }

         return false;
      }

      private bool SaveAnswerToFabricApi(SurveyAnswer answer)
      {
         var savedAnswerState = mLocalSettings.GetSaveState(answer.SurveyId);
         if (savedAnswerState == AnswerSaveState.Complete)
         {
            return true;
         }

         // An answer the web API already reports as answered is marked Complete without being
         // posted again.
         if (mWebApi.IsQuestionAnswered(answer.SurveyId))
         {
            answer.SaveState = AnswerSaveState.Complete;
            var localSave = mLocalSettings.SetSaveState(answer, AnswerSaveState.Complete);
            return localSave;
         }
         else if (PostAnswerToWebApi(answer))
         {
            answer.SaveState = AnswerSaveState.Complete;
            var localSave = mLocalSettings.SetSaveState(answer, AnswerSaveState.Complete);
            return localSave;
         }

         return false;
      }

      public bool Clear() => mLocalSettings.Clear();

      public bool IsQuestionAnswered(string surveyId)
      {
         // Any stored state counts as answered without asking the web API, including SavedLocally
         // for a skipped survey.
         if (mLocalSettings.GetSaveState(surveyId) != AnswerSaveState.Undefined)
         {
            return true;
         }
         else if (mWebApi.IsQuestionAnswered(surveyId))
         {
            return true;
         }

         return false;
      }

      public bool IsQuestionSkipped(string surveyId)
      {
         // Only the local store is checked, and an unknown survey is reported as not skipped.
         var answers = mLocalSettings.GetAnswers();
         var answer = answers?.Where(x => x.SurveyId == surveyId).FirstOrDefault();
         return answer?.IsSkipped ?? false;
      }

      private bool PostAnswerToWebApi(SurveyAnswer answer) => mWebApi.PostAnswer(answer.SurveyId, answer.QuestionText, answer.AnswerText, answer.IsTrialMode);

      private readonly IUserAnalytics mUserAnalytics;

      private readonly ILocalSettings mLocalSettings;

      private readonly IWebApi mWebApi;
   }
}
