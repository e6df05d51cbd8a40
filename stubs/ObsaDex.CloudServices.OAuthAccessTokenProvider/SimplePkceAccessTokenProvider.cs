// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;
using System.Net.Http;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Exchanges a PKCE sign-in code for a token on first use, sending the code verifier that matches
	/// the challenge the code was issued for.
	/// </summary>
	public class SimplePkceAccessTokenProvider : SimpleAccessTokenProvider
	{
		public SimplePkceAccessTokenProvider(
			string authCode,
			OAuthClientConfig config,
			Uri redirectUri,
			HttpClient httpClient,
			string codeVerifier)
			: base(authCode, config, redirectUri, httpClient, codeVerifier)
		{
		}
	}
}
