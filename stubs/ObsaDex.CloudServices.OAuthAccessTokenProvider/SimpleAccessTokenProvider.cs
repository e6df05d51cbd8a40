// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Provides a user's token. Without a token, the first call exchanges the sign-in code for one
	/// (authorization-code grant); a subclass may instead set _obsaDexAccessToken from an earlier
	/// sign-in. An expired token that has a refresh token is renewed with the refresh-token grant.
	/// </summary>
	public class SimpleAccessTokenProvider : IOauth2AccessTokenProvider
	{
		protected ObsaDexAccessToken _obsaDexAccessToken;

		private readonly string _authCode;
		private readonly OAuthClientConfig _config;
		private readonly Uri _redirectUri;
		private readonly HttpClient _httpClient;
		private readonly string _codeVerifier;

		/// <summary>
		/// The login page URI is the redirect URI the sign-in code was issued for.
		/// </summary>
		public SimpleAccessTokenProvider(string authCode, OAuthClientConfig config, Uri loginPageBaseUri, HttpClient httpClient)
			: this(authCode, config, loginPageBaseUri, httpClient, null)
		{
		}

		private protected SimpleAccessTokenProvider(
			string authCode,
			OAuthClientConfig config,
			Uri redirectUri,
			HttpClient httpClient,
			string codeVerifier)
		{
			_authCode = authCode;
			_config = config;
			_redirectUri = redirectUri;
			_httpClient = httpClient;
			_codeVerifier = codeVerifier;
		}

		public async Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
		{
			if (_obsaDexAccessToken == null)
			{
				_obsaDexAccessToken = await RequestAsync(new Dictionary<string, string>
				{
					["grant_type"] = "authorization_code",
					["code"] = _authCode,
					["redirect_uri"] = _redirectUri?.ToString(),
					["code_verifier"] = _codeVerifier
				}, null).ConfigureAwait(false);
			}
			else if (_obsaDexAccessToken.IsExpired() && !string.IsNullOrEmpty(_obsaDexAccessToken.RefreshToken))
			{
				_obsaDexAccessToken = await RequestAsync(new Dictionary<string, string>
				{
					["grant_type"] = "refresh_token",
					["refresh_token"] = _obsaDexAccessToken.RefreshToken
				}, _obsaDexAccessToken).ConfigureAwait(false);
			}
			return new AuthorizationHeaders(_obsaDexAccessToken);
		}

		private Task<ObsaDexAccessToken> RequestAsync(Dictionary<string, string> fields, ObsaDexAccessToken previous)
		{
			fields["client_id"] = _config.ClientId;
			fields["client_secret"] = _config.ClientSecret;
			return TokenEndpoint.RequestAsync(_httpClient, _config.Server.AbsoluteUri, fields, previous);
		}
	}
}
