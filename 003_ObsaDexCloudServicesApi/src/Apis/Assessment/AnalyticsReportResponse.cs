/*
 * Data holder for an analytics report: two lists of viewers and a media duration as a TimeSpan.
 */
using System;
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AnalyticsReportResponse
	{
		public List<AnalyticsViewer> UsersWithCompleteView { get; set; }

		public List<AnalyticsViewer> UsersWithAnyView { get; set; }

		public TimeSpan MediaDuration { get; set; }
	}
}
