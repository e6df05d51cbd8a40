/*
 * Builds storage clients that share the HttpClient and base URL given at construction, pairing
 * each with a caller-supplied access token provider and copying the config values onto it.
 */
using System.Net.Http;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class StorageClientFactory : IStorageClientFactory
    {
        private readonly string _baseStorageUrl;
        private readonly HttpClient _httpClient;

        public StorageClientFactory(string baseStorageUrl, HttpClient httpClient)
        {
            _baseStorageUrl = baseStorageUrl;
            _httpClient = httpClient;
        }

        public IStorageClient Create(
            IOauth2AccessTokenProvider accessTokenProvider,
            StorageClientConfig storageClientConfig)
        {
            // A null storageClientConfig throws NullReferenceException here, when its properties
            // are read for the initializer.
            var storageClient = new StorageClient(
                    _httpClient,
                    accessTokenProvider,
                    _baseStorageUrl)
            {
                MultiplexingHint = storageClientConfig.MultiplexingHint,
                SharedStorageId = storageClientConfig.SharedStorageId,
            };

            return storageClient;
        }

        /// <summary>
        /// Passes a fresh empty config, so MultiplexingHint and SharedStorageId stay null on the
        /// new client.
        /// </summary>
        public IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return Create(accessTokenProvider, new StorageClientConfig());
        }
    }
}
