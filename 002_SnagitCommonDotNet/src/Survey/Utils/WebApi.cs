/*
 * Forwards survey calls unchanged to the identity wrapper. IsQuestionAnswered asks the wrapper
 * whether an answer exists for the survey id, and PostAnswer submits the survey id and texts and
 * returns the wrapper's result.
 */
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class WebApi : IWebApi
   {
      public WebApi(IObsaDexIdentityWrapperController identityWrapper)
      {
         mIdentityWrapper = identityWrapper;
      }

      public bool IsQuestionAnswered(string surveyId) => mIdentityWrapper.HasSurveyAnswer(surveyId);

      public bool PostAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = false) => mIdentityWrapper.PostSurveyAnswer(surveyId, questionText, answerText, optUserIntoEmailMarketing);

      private IObsaDexIdentityWrapperController mIdentityWrapper;
   }
}
