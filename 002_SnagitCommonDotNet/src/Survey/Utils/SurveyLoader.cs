/*
 * Builds the list of surveys to show from a JSON file in the resources folder beside the executing
 * assembly. The file is a JSON object whose properties are language codes, each mapping to a
 * survey array. The "en" array is the base, a matching array for the UI language replaces the
 * question and answer text, and the "en-US" array supplies the user-analytics identifiers. The
 * surveys are then filtered by trial status. A missing file, malformed JSON or an invalid base
 * survey gives null instead of a partial list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SnagitCommonDotNet.Survey.Model;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class SurveyLoader : ISurveyLoader
   {
      public Model.Survey[] LoadSurveys(string filename, bool trialMode)
      {
         filename = GetFullFilePath(filename);
         if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
         {
            return null;
         }

         // The UI language's two-letter code, such as "de", picks which localized array replaces
         // the English text.
         return ParseSurveys(File.ReadAllText(filename), CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, trialMode);
      }

      internal static Model.Survey[] ParseSurveys(string content, string language, bool trialMode)
      {
         if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(language))
         {
            return null;
         }

         try
         {
            var jObject = JObject.Parse(content);
            if (jObject == null)
            {
               return null;
            }

            // en is the default survey
            var genericResult = jObject["en"]?.ToObject<Model.Survey[]>();
            if (genericResult == null)
            {
               return null;
            }

            // A single null or invalid base survey rejects the whole file.
            if (genericResult.Any(x => x == null || !x.IsValid()))
            {
               return null;
            }

            // The English text is kept in QuestionEn and AnswersEn before localization overwrites
            // Question and Answers, so a SurveyAnswer still records the English text.
            foreach (var survey in genericResult)
            {
               survey.QuestionEn = survey.Question;
               survey.AnswersEn = survey.Answers;
            }

            if (language != "en")
            {
               // UpdateSurveys ignores a missing or misaligned localized array, so the English
               // text stays in place.
               var localizedResult = jObject[language]?.ToObject<Model.Survey[]>();
               UpdateSurveys(genericResult, localizedResult);
            }

            var englishResult = jObject["en-US"]?.ToObject<Model.Survey[]>();
            UpdateUserAnalyticsInfo(genericResult, englishResult);

            // With trialMode true, only surveys flagged ShowTrialUser are kept; with false, only
            // those flagged ShowPaidUser. A survey with both flags appears in either mode.
            return genericResult.Where(item => (trialMode && item.ShowTrialUser) || (!trialMode && item.ShowPaidUser)).ToArray();
         }
         catch (JsonReaderException)
         {
            return null;
         }
         catch (JsonSerializationException)
         {
            return null;
         }
      }

      private static void UpdateSurveys(Model.Survey[] genericSurveys, Model.Survey[] localizedSurveys)
      {
         if (!AreValid(genericSurveys, localizedSurveys))
         {
            return;
         }

         for (var i = 0; i < genericSurveys.Length; ++i)
         {
            genericSurveys[i].Question = localizedSurveys[i].Question;
            genericSurveys[i].Answers = localizedSurveys[i].Answers;
         }
      }

      private static void UpdateUserAnalyticsInfo(Model.Survey[] genericSurveys, Model.Survey[] englishSurveys)
      {
         if (!AreValid(genericSurveys, englishSurveys))
         {
            return;
         }

         for (var i = 0; i < genericSurveys.Length; ++i)
         {
            // The en-US question text becomes the analytics question id, matched to the base
            // survey by position.
            genericSurveys[i].UserAnalyticsQuestionId = englishSurveys[i].Question;
            genericSurveys[i].AnswersUserAnalytics = englishSurveys[i].Answers;
         }
      }

      /// <summary>
      /// Reports whether two arrays line up index by index: same length, then at each index the
      /// same Id and the same number of answers. For example, lengths 3 and 2 fail at once.
      /// </summary>
      private static bool AreValid(Model.Survey[] a, Model.Survey[] b)
      {
         if (a == null || b == null || a.Length != b.Length)
         {
            return false;
         }

         for (var i = 0; i < a.Length; ++i)
         {
            // Two null entries match; if only one side is null, the entries do not match.
            if (a[i] == null && b[i] == null)
            {
               continue;
            }

            if (a[i] == null || b[i] == null)
            {
               return false;
            }

            var idsMatch = a[i].Id == b[i].Id;
            // Two missing answer lists match; one missing list never equals a length.
            var answersMatch = a[i].Answers?.Length == b[i].Answers?.Length;

            if (!idsMatch || !answersMatch)
            {
               return false;
            }
         }

         return true;
      }

      private static string GetFullFilePath(string filename)
      {
         var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
         if (!string.IsNullOrEmpty(path))
         {
            return Path.Combine(path, "resources", filename);
         }

         return null;
      }
   }
}
