/*
 * Holds asset service settings on top of the base client's credentials and token-service URL.
 * Every constructor chains into the five-argument one, which sets BaseAssetUrl to
 * ApiUrls.AssetBaseUrl; constructors that take a base URL overwrite it afterwards. The URL-only
 * and parameterless constructors leave credentials, redirect URI and scope null.
 */
using System;
using ObsaDex.CloudServices.Api.Apis;

namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	public class AssetConfig : BaseClientConfig
	{
		public Uri RedirectUri { get; private set; }
		public string BaseAssetUrl { get; private set; }
		public string Scope { get; private set; }

		public AssetConfig(string baseAssetUrl, string clientId, string clientSecret, Uri redirectUri, string stsUrl, string scope) : this(clientId, clientSecret, redirectUri, stsUrl, scope)
		{
			// Runs after the chained constructor, so it replaces the default URL it set.
			BaseAssetUrl = baseAssetUrl;
		}

		public AssetConfig(string clientId, string clientSecret, Uri redirectUri, string stsUrl, string scope) : base(clientId, clientSecret, stsUrl)
		{
			BaseAssetUrl = ApiUrls.AssetBaseUrl;
			RedirectUri = redirectUri;
			Scope = scope;
		}

		public AssetConfig(string baseAssetUrl) : this(null, null, null, null, null)
		{
			BaseAssetUrl = baseAssetUrl;
		}

		public AssetConfig() : this(null, null, null, null, null)
		{
			BaseAssetUrl = ApiUrls.AssetBaseUrl;
		}
	}
}
