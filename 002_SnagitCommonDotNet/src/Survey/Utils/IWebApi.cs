/*
 * Posts a survey answer, with email-marketing opt-in off unless set, and checks whether a survey
 * id has been answered.
 */
namespace SnagitCommonDotNet.Survey.Utils
{
    public interface IWebApi
    {
        bool PostAnswer(
            string surveyId, 
            string questionText, 
            string answerText, 
            bool optUserIntoEmailMarketing = false);

        bool IsQuestionAnswered(string surveyId);
        
    }
}
