/*
 * Holds one ApiConfig and one HttpClient and passes both to every asset or collection API it
 * builds, so the token provider is the only thing that differs per caller.
 */
using System.Net.Http;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    public class AssetApiFactory : IAssetApiFactory
    {
        private readonly ApiConfig _config;
        private readonly HttpClient _httpClient;

        public AssetApiFactory(ApiConfig config, HttpClient httpClient)
        {
            _config = config;
            _httpClient = httpClient;
        }

        /// <summary>
        /// Each call builds a new AssetApi, whose base URI is computed from _config at
        /// construction.
        /// </summary>
        public IAssetApi CreateAssetApi(OAuthAccessTokenProvider.IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new AssetApi(accessTokenProvider, _config, _httpClient);
        }

        public ICollectionApi CreateCollectionApi(OAuthAccessTokenProvider.IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new CollectionApi(accessTokenProvider, _config, _httpClient);
        }
    }
}
