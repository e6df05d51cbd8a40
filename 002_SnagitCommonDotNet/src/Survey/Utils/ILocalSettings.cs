/*
 * Stores survey answers locally and tracks each survey's AnswerSaveState by id. Saves, state
 * changes and clearing each return a bool.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ILocalSettings
    {
        List<SurveyAnswer> GetAnswers();

        bool SaveAnswer(SurveyAnswer answer);

        AnswerSaveState GetSaveState(string surveyId);

        bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState);

        bool Clear();
    }
}
