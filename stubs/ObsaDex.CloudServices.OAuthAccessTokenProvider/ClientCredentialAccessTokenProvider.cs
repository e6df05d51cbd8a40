// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Gets a token for the client itself with the client-credentials grant, and gets a new one the
	/// same way once it has expired.
	/// </summary>
	public class ClientCredentialAccessTokenProvider : IOauth2AccessTokenProvider
	{
		private readonly AccessTokenRequestConfig _config;
		private readonly HttpClient _httpClient;
		private ObsaDexAccessToken _token;

		public ClientCredentialAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient)
		{
			_config = config;
			_httpClient = httpClient;
		}

		public async Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
		{
			if (_token == null || _token.IsExpired())
			{
				// Blank scopes are dropped; with none left, no scope is asked for.
				var scope = string.Join(" ", (_config.Scopes ?? new string[0]).Where(s => !string.IsNullOrEmpty(s)));
				_token = await TokenEndpoint.RequestAsync(_httpClient, _config.StsUrl, new Dictionary<string, string>
				{
					["grant_type"] = "client_credentials",
					["client_id"] = _config.ClientId,
					["client_secret"] = _config.ClientSecret,
					["scope"] = scope.Length == 0 ? null : scope
				}, null).ConfigureAwait(false);
			}
			return new AuthorizationHeaders(_token);
		}
	}
}
