// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System.Net.Http;
using System.Net.Http.Headers;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// The token a provider currently holds, ready to be put on a request.
	/// </summary>
	public class AuthorizationHeaders
	{
		public AuthorizationHeaders(ObsaDexAccessToken accessToken)
		{
			AccessToken = accessToken;
		}

		public ObsaDexAccessToken AccessToken { get; }

		/// <summary>
		/// Sets "Authorization: &lt;token type&gt; &lt;token&gt;"; a token without a type is sent as Bearer.
		/// </summary>
		public void PopulateRequestHeaders(HttpRequestMessage request)
		{
			var scheme = string.IsNullOrEmpty(AccessToken.TokenType) ? "Bearer" : AccessToken.TokenType;
			request.Headers.Authorization = new AuthenticationHeaderValue(scheme, AccessToken.AccessToken);
		}
	}
}
