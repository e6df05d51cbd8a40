/*
 * Keeps all survey answers in one JSON file, survey_answers.json, under the identity cache
 * directory. Each change reads the whole list with GetAnswers, edits it in memory and writes it
 * all back through SerializeAnswers. Answers are keyed by SurveyId, and the last write wins.
 * Path-length, IO, access and security errors are caught: reads then return an empty list and
 * writes return false.
 */
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class LocalSettings : ILocalSettings
   {
      public LocalSettings(IFileAccessor fileAccessor, IDirectory directory, ISerializer<List<SurveyAnswer>> serializer)
      {
         mFileAccessor = fileAccessor;
         mDirectory = directory;
         mSerializer = serializer;
      }

      public bool SaveAnswer(SurveyAnswer answer)
      {
         var allAnswers = GetAnswers();
         // An answer with the same SurveyId replaces the stored one at the same position;
         // otherwise the new answer is appended.
         if (allAnswers?.FirstOrDefault(x => x.SurveyId == answer.SurveyId) is SurveyAnswer foundAnswer)
         {
            allAnswers[allAnswers.IndexOf(foundAnswer)] = answer;
         }
         else
         {
            allAnswers.Add(answer);
         }

         return SerializeAnswers(allAnswers);
      }

      public AnswerSaveState GetSaveState(string surveyId)
      {
         var allAnswers = GetAnswers();
         var answer = allAnswers.Where(x => x.SurveyId == surveyId).FirstOrDefault();
         return answer?.SaveState ?? AnswerSaveState.Undefined;
      }

      public bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState)
      {
         var allAnswers = GetAnswers();
         var existing = allAnswers.Where(x => x.SurveyId == answer.SurveyId).FirstOrDefault();
         // When no stored answer matches, the unchanged list is still written and the result of
         // that write is returned.
         if (existing != null)
         {
            existing.SaveState = saveState;
         }

         return SerializeAnswers(allAnswers);
      }

      public List<SurveyAnswer> GetAnswers()
      {
         var answers = new List<SurveyAnswer>();
         try
         {
            // Callers get an empty list, not null, when the file is missing, when deserialization
            // yields null or when one of the caught errors occurs.
            if (!mFileAccessor.Exists(SurveyAnswersPath))
            {
               return new List<SurveyAnswer>();
            }

            answers = mSerializer.Deserialize(SurveyAnswersPath) ?? new List<SurveyAnswer>();
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException)
         {
         }

         return answers;
      }

      private bool SerializeAnswers(List<SurveyAnswer> answers)
      {
         bool serialized = false;
         try
         {
            var dirPath = mFileAccessor.GetParentDirectory(SurveyAnswersPath);
            // The parent directory is created if needed. A null or empty parent, or a failed
            // creation, returns false without writing.
            if (string.IsNullOrEmpty(dirPath) || !mDirectory.CreateDirectoryIfItDoesntExist(dirPath))
            {
               return false;
            }

            serialized = mSerializer.Serialize(SurveyAnswersPath, false, answers);
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException)
         {
         }

         return serialized;
      }

      public bool Clear()
      {
         bool cleared = false;

         try
         {
            // The result is what DeleteIfExists reports; a caught error gives false.
            cleared = mFileAccessor.DeleteIfExists(SurveyAnswersPath);
         }
         catch (Exception ex) when (ex is PathTooLongException || ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException)
         {
         }

         return cleared;
      }

      protected string SurveyAnswersPath
      {
         // The path is resolved from the dependency container on the first read and then cached. A
         // derived class can set it beforehand through the setter to point elsewhere.
         private get => mPath ?? (mPath = Path.Combine(Dependency.DependencyContainer.Resolve<ISnagitPaths>().IdentityCacheDirectory, "survey_answers.json"));
         set => mPath = value;
      }

      private string mPath;

      private IFileAccessor mFileAccessor;
      private IDirectory mDirectory;
      private readonly ISerializer<List<SurveyAnswer>> mSerializer;
   }
}
