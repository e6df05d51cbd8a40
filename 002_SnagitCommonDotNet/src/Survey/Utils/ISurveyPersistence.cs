/*
 * Saves an answer and returns the resulting AnswerSaveState. Also syncs to remote, clears, and
 * checks whether a survey id was answered or skipped.
 */
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ISurveyPersistence
    {
        AnswerSaveState SaveAnswer(SurveyAnswer answer);

        bool SyncToRemote();

        bool Clear();

        bool IsQuestionAnswered(string surveyId);

        bool IsQuestionSkipped(string surveyId);
    }
}
