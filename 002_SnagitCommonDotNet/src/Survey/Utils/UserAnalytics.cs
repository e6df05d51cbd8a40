/*
 * Records a survey answer as a Trackerbird custom property whose number comes from the analytics
 * question id. When CustomProperties.GetFromString yields no int, nothing is sent and false is
 * returned.
 */
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Trackerbird;

namespace SnagitCommonDotNet.Survey.Utils
{
   public class UserAnalytics : IUserAnalytics
   {
      public UserAnalytics(ITrackerbirdController trackerbird)
      {
         mTrackerbird = trackerbird;
      }

      public bool TrackAnswer(string userAnalyticsQuestionId, string answerText)
      {
         if (CustomProperties.GetFromString(userAnalyticsQuestionId) is int questionId)
         {
            mTrackerbird.SetCustomProperty(questionId, answerText);
            return true;
         }
         return false;
      }

      private readonly ITrackerbirdController mTrackerbird;
   }
}
