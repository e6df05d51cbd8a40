using System;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Activation
{
    /// <summary>
    /// Reads the product keys held by a user's account and adds a key to it.
    /// </summary>
    public class ActivationKeyApi
    {
        readonly IOauth2AccessTokenProvider _provider;
        readonly Uri _uri;
        readonly HttpClient _client;

        public ActivationKeyApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _provider = accessTokenProvider;
            // The trailing slash keeps "keys/" in the path when the ID is joined on.
            _uri = new Uri(new Uri(config.BaseUrl), "keys/");
            _client = httpClient;
        }

        public async Task<UserKeys> GetKeysAsync(string obsaDexId)
        {
            using (var response = await _client.ExecuteRequestAsync<UserKeys>(new Uri(_uri, obsaDexId), HttpMethod.Get, null, _provider).ConfigureAwait(false))
            {
                return response.Body;
            }
        }

        public async Task AddKeyAsync(string obsaDexId, string key)
        {
            using (await _client.ExecuteRequestAsync(new Uri(_uri, obsaDexId), HttpMethod.Post, new { key }, _provider).ConfigureAwait(false))
            {
            }
        }
    }
}
