// Stand-in for the maker's OAuth access-token provider library: only the members this project calls.
using System;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
	/// <summary>
	/// Client credentials and the sign-in server that issues tokens to the client.
	/// </summary>
	public class OAuthClientConfig
	{
		public OAuthClientConfig(string clientId, string clientSecret, Uri server)
		{
			ClientId = clientId;
			ClientSecret = clientSecret;
			Server = server;
		}

		internal string ClientId { get; }
		internal string ClientSecret { get; }
		internal Uri Server { get; }
	}
}
