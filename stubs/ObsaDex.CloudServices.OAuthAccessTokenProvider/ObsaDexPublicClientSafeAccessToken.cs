// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// The part of a token that may be shown to a public client: the token itself and its type.
	/// </summary>
	public class ObsaDexPublicClientSafeAccessToken
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("token_type")]
		public string TokenType { get; set; }
	}
}
