// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Posts a grant to the server's token endpoint, "&lt;server&gt;/oauth2/token", as a url-encoded form.
	/// </summary>
	internal static class TokenEndpoint
	{
		/// <summary>
		/// Fields whose value is null are left out. When a token is renewed, the previous one supplies
		/// the account details and the refresh token if the answer carries none.
		/// </summary>
		internal static async Task<ObsaDexAccessToken> RequestAsync(
			HttpClient httpClient,
			string server,
			IDictionary<string, string> fields,
			ObsaDexAccessToken previous)
		{
			var tokenUri = new Uri(new Uri(server.EndsWith("/") ? server : server + "/"), "oauth2/token");
			// The lifetime is counted from before the request, so the token never outlives the server's view of it.
			var requestedAt = DateTime.Now;
			using var content = new FormUrlEncodedContent(fields.Where(f => f.Value != null));
			using var response = await httpClient.PostAsync(tokenUri, content).ConfigureAwait(false);
			var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
			{
				throw new HttpRequestException(
					$"Token request to {tokenUri} failed with status {(int)response.StatusCode} ({response.StatusCode}): {body}");
			}

			var token = previous == null ? new ObsaDexAccessToken() : new ObsaDexAccessToken
			{
				RefreshToken = previous.RefreshToken,
				DisplayName = previous.DisplayName,
				EmailAddress = previous.EmailAddress,
				IsActivated = previous.IsActivated,
				ObsadexId = previous.ObsadexId
			};
			JsonConvert.PopulateObject(body, token);
			token.CreationTime = requestedAt;
			return token;
		}
	}
}
