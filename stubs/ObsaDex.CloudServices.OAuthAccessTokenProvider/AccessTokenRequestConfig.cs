// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Client credentials, token server and scopes for a client-credentials grant.
	/// </summary>
	public class AccessTokenRequestConfig
	{
		/// <summary>
		/// The redirect URI plays no part in a client-credentials grant, so it is not kept.
		/// </summary>
		public AccessTokenRequestConfig(string clientId, string clientSecret, string stsUrl, Uri redirectUri, string[] scopes)
		{
			ClientId = clientId;
			ClientSecret = clientSecret;
			StsUrl = stsUrl;
			Scopes = scopes;
		}

		internal string ClientId { get; }
		internal string ClientSecret { get; }
		internal string StsUrl { get; }
		internal string[] Scopes { get; }
	}
}
