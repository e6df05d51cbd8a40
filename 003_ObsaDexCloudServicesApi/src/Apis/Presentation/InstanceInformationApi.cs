/*
 * Fetches the service instance's description, tenant id and client id from /api/v0/instance. No
 * access token provider is passed with this request.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation {
	public class InstanceInformation {
		public string InstanceDescription { get; set; }

		public string TenantId { get; set; }

		public string ClientId { get; set; }
	}

	public class InstanceInformationApi : IInstanceInformationApi {
		private readonly HttpClient HttpClient;
		private readonly Uri BaseUrl;

		public InstanceInformationApi(ApiConfig config, HttpClient httpClient) {
			HttpClient = httpClient;
			BaseUrl = new Uri(new Uri(config.BaseUrl), "/api/v0/instance");
		}

		public async Task<InstanceInformation> GetInstanceInformationAsync() {
			try {
				using(var response = await HttpClient.ExecuteRequestAsync<InstanceInformation>(
					BaseUrl,
					HttpMethod.Get).ConfigureAwait(false)) {
					return response.Body;
				}
			}
			catch(HttpOperationException exception) {
				throw new PresentApiException(
					string.Format("Request failed with status code {0}: {1}",
						exception.Response.StatusCode,
						exception.Response.Content),
					exception);
			}
		}
	}
}
