// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Hands out the authorization headers for a call, getting or renewing the token first when needed.
	/// </summary>
	public interface IOauth2AccessTokenProvider
	{
		Task<AuthorizationHeaders> GetAuthorizationHeadersAsync();
	}
}
