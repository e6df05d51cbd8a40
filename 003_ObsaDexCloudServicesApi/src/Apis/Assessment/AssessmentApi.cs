/*
 * Wraps the assessment endpoints of a REST service, one async method per operation, with every
 * request sent through the HttpClient extension ExecuteRequestAsync together with the shared
 * OAuth2 access token provider. Each method builds a URI relative to one base URI fixed at
 * construction, sends the request, returns the response body or a fixed success value, and
 * disposes the response. HTTP failures arrive as HttpOperationException and are mapped by status
 * code: 401 becomes UnauthorizedException, 404 becomes a not-found exception or a neutral result,
 * and any other status becomes AssessmentApiException. Create and copy requests also carry an
 * optional multiplexing-hint header.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.SystemExtensions;
using Microsoft.Rest;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Assessment {
	public class AssessmentApi : IAssessmentApi {
		/// <summary>
		/// The setter rejects null, so a client swapped in after construction can't be null; the
		/// constructor assigns its argument directly without that check.
		/// </summary>
		public HttpClient HttpClient { get => httpClient;
			set => httpClient = value ?? throw new ArgumentNullException(nameof(httpClient)); }
		/// <summary>
		/// When set, create and copy requests send one extra header built from this hint's name and
		/// value; when null, no header is added.
		/// </summary>
		public IMultiplexingHint AssessmentMultiplexingHint { get; set; }

		readonly IOauth2AccessTokenProvider accessTokenProvider;
		readonly Uri baseUri;
		HttpClient httpClient;

		/// <summary>
		/// The trailing slash matters: relative URIs resolve against the last slash, so without it
		/// an appended id would replace "assessments" instead of following it.
		/// </summary>
		readonly string assessmentPath = "v3/assessments/";

		public AssessmentApi(
			IOauth2AccessTokenProvider accessTokenProvider,
			string baseUrl,
			HttpClient httpClient)
		{
			this.accessTokenProvider = accessTokenProvider;
			// Standard relative resolution applies here too: if baseUrl has a path whose last
			// segment lacks a trailing slash, that segment is dropped and "v3/assessments/"
			// replaces it.
			baseUri = new Uri(new Uri(baseUrl), assessmentPath);
			this.httpClient = httpClient;
		}

		public async Task<AssessmentModel> GetAssessmentAsync(string assessmentId) {
			var url = new Uri(baseUri, assessmentId);
			try {
				// The Body is read before the using block disposes the response, so the returned
				// model stays valid after disposal.
				using (var response = await httpClient.ExecuteRequestAsync<AssessmentModel>(url, HttpMethod.Get, null, accessTokenProvider).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				// The error body text is passed into each mapped exception, and the original
				// exception is kept as its inner exception.
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<AssessmentResponses> GetAssessmentResponsesAsync(string assessmentId) {
			// Resolves to "<base>/v3/assessments/<id>/responses/all" when the base keeps its path.
			var url = new Uri(baseUri, assessmentId + "/responses/all");
			try {
				using (var response = await httpClient
					.ExecuteRequestAsync<List<AssessmentGradeResponseModel>>(url, HttpMethod.Get, null, accessTokenProvider)
					.ConfigureAwait(false)) {
					return new AssessmentResponses(response.Body);
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					// A 404 is treated as "no responses yet" instead of an error, so callers
					// always get an AssessmentResponses object, which may wrap an empty list.
					case HttpStatusCode.NotFound:
						// This method should not return null
						return new AssessmentResponses(new List<AssessmentGradeResponseModel>());
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<AnalyticsReportResponse> GetAnalyticsReportAsync(string id, bool includeObsaDexUsersOnly = true) {
			// bool.ToString() yields "True" or "False", so the default sends
			// "includeObsaDexUsersOnly=True".
			var uri = new Uri(baseUri, $"{id}/responses/analytics")
				.AddQueryString("includeObsaDexUsersOnly", includeObsaDexUsersOnly.ToString());

			try {
				using (var response = await httpClient.ExecuteRequestAsync<AnalyticsReportResponse>(uri, HttpMethod.Get, null, accessTokenProvider).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<string> GetAssessmentDetailsCsvAsync(string id) {
			var url = new Uri(baseUri, $"{id}/export/assessmentdetails.csv");
			try {
				// The CSV export is requested with string as the body type, so the caller gets the
				// whole file as one string.
				using (var response = await httpClient.ExecuteRequestAsync<string>(url, HttpMethod.Get, null, accessTokenProvider).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<string> GetAssessmentAnalyticsCsvAsync(string id) {
			var url = new Uri(baseUri, $"{id}/export/assessmentanalytics.csv");
			try {
				using (var response = await httpClient.ExecuteRequestAsync<string>(url, HttpMethod.Get, null, accessTokenProvider).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<CreateAssessmentResponseModel> CreateAssessmentAsync(
			CreateAssessmentRequestModel createAssessmentRequestModel) {
			var url = new Uri(baseUri, "create");
			try {
				// The header list is rebuilt on every call, so a hint changed between calls takes
				// effect on the next request.
				List<(string, string)> multiplexingHintHeader = null;
				if (AssessmentMultiplexingHint != null) {
					multiplexingHintHeader = new List<(string, string)> {
						(AssessmentMultiplexingHint.GetName(), AssessmentMultiplexingHint.GetValue()),
					};
				}

				using (var response = await httpClient.ExecuteRequestAsync<CreateAssessmentResponseModel>(
					url,
					HttpMethod.Post,
					createAssessmentRequestModel,
					accessTokenProvider,
					multiplexingHintHeader).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						// A 404 on create raises the same not-found exception as a lookup, though
						// no assessment id is part of this URL.
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<bool> DeleteAssessmentAsync(string assessmentId, bool keepAnalytics) {
			// As with the analytics query, the flag is sent as "True" or "False".
			var uri = new Uri(baseUri, $"{assessmentId}")
				.AddQueryString("keepAnalytics", keepAnalytics.ToString());
			try {
				using (var response = await httpClient.ExecuteRequestAsync(uri, HttpMethod.Delete, null, accessTokenProvider)
					.ConfigureAwait(false)) {
					// Any non-error response counts as deleted; the body is not inspected.
					return true;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						// Unlike the other methods, a missing assessment is reported as false
						// rather than an exception, so a caller can treat deleting an absent
						// assessment as a no-op.
						return false;
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task TransferAssessmentOwnershipAsync(string assessmentId, string newOwnerObsaDexId) {
			var uri = new Uri(baseUri, $"{assessmentId}");
			try {
				// The new owner id string is passed as the whole request body; how it is encoded
				// is up to ExecuteRequestAsync.
				using (var response = await httpClient
					.ExecuteRequestAsync(uri, HttpMethod.Put, newOwnerObsaDexId, accessTokenProvider)
					.ConfigureAwait(false)) {
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<bool> ClearAssessmentDataAsync(string assessmentId) {
			// This path ends with a slash, unlike the plain delete URI, and a 404 here throws
			// instead of returning false.
			var uri = new Uri(baseUri, $"remove-assessment-data-only/{assessmentId}/");
			try {
				using (var response = await httpClient.ExecuteRequestAsync(uri, HttpMethod.Delete, null, accessTokenProvider)
					.ConfigureAwait(false)) {
					return true;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task SetRequireUserIdAsync(string assessmentId, bool requireUserId) {
			// Only this method checks the id before building the URI; an empty id elsewhere would
			// resolve to the collection path itself.
			if (string.IsNullOrWhiteSpace(assessmentId)) {
				throw new ArgumentException("assessmentId must be a non-empty, non-null value");
			}

			var uri = new Uri(baseUri, $"{assessmentId}/requireUserId");

			try {
				// PATCH is built from its name string, and the anonymous object gives a body with
				// one property, requireUserId.
				using (var response = await httpClient.ExecuteRequestAsync(uri, new HttpMethod("PATCH"), new { requireUserId = requireUserId }, accessTokenProvider).ConfigureAwait(false)) {
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<CopyAssessmentResponseModel> CopyAssessmentAsync(
			string assessmentId,
			CopyAssessmentRequestModel copyAssessmentRequestModel) {
			// The source assessment id is part of the path, while copy settings go in the request
			// body.
			var url = new Uri(baseUri, $"copy/{assessmentId}");
			try {
				List<(string, string)> multiplexingHintHeader = null;
				if (AssessmentMultiplexingHint != null) {
					multiplexingHintHeader = new List<(string, string)> {
						(AssessmentMultiplexingHint.GetName(), AssessmentMultiplexingHint.GetValue()),
					};
				}

				using (var response = await httpClient.ExecuteRequestAsync<CopyAssessmentResponseModel>(
					url,
					HttpMethod.Post,
					copyAssessmentRequestModel,
					accessTokenProvider,
					multiplexingHintHeader).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch (HttpOperationException e) {
				switch (e.Response.StatusCode) {
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}
	}
}
