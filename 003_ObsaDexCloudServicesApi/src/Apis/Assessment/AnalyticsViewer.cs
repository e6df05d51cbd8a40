/*
 * Plain data record for one viewer: an id, two names, a decimal percentage and a count.
 */
namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AnalyticsViewer
	{
		public string ObsaDexId { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public decimal PercentViewed { get; set; }

		public int ViewCount { get; set; }
	}
}
