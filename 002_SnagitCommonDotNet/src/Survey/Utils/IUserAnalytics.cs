/*
 * Sends one question id with its answer text and returns a bool.
 */
namespace SnagitCommonDotNet.Survey.Utils
{
    public interface IUserAnalytics
    {
        bool TrackAnswer(string userAnalyticsQuestionId, string userAnalyticsAnswerText);
    }
}
