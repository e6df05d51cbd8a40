using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Survey
{
	/// <summary>
	/// Reads a user's answers to a survey.
	/// </summary>
	public interface ISurveyApi
	{
		Task<UserSurveyResponses> GetSurveyResponsesAsync(string product, string obsaDexId, string surveyId);
	}
}
