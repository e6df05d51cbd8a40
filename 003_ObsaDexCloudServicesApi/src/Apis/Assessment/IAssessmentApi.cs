using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	/// <summary>
	/// Creates, copies and deletes assessments and reads their responses and reports.
	/// </summary>
	public interface IAssessmentApi
	{
		HttpClient HttpClient { get; set; }

		IMultiplexingHint AssessmentMultiplexingHint { get; set; }

		Task<AssessmentModel> GetAssessmentAsync(string assessmentId);

		Task<AssessmentResponses> GetAssessmentResponsesAsync(string assessmentId);

		Task<AnalyticsReportResponse> GetAnalyticsReportAsync(string id, bool includeObsaDexUsersOnly = true);

		Task<string> GetAssessmentDetailsCsvAsync(string id);

		Task<string> GetAssessmentAnalyticsCsvAsync(string id);

		Task<CreateAssessmentResponseModel> CreateAssessmentAsync(CreateAssessmentRequestModel createAssessmentRequestModel);

		Task<bool> DeleteAssessmentAsync(string assessmentId, bool keepAnalytics);

		Task TransferAssessmentOwnershipAsync(string assessmentId, string newOwnerObsaDexId);

		Task<bool> ClearAssessmentDataAsync(string assessmentId);

		Task SetRequireUserIdAsync(string assessmentId, bool requireUserId);

		Task<CopyAssessmentResponseModel> CopyAssessmentAsync(string assessmentId, CopyAssessmentRequestModel copyAssessmentRequestModel);
	}
}
