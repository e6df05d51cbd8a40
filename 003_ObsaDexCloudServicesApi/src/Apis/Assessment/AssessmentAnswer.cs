/*
 * Data holder that carries a single answer text string and nothing else.
 */
namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentAnswer
	{
		public string AnswerText { get; set; }
	}
}
