/*
 * Holds a client id, secret and security token service URL, which only the constructor sets and
 * which other classes read through the getters.
 */
namespace ObsaDex.CloudServices.Api.Clients
{
    public class BaseClientConfig
    {
        public string ClientId { get; private set; }
        public string ClientSecret { get; private set; }
        public string StsUrl { get; private set; }

        public BaseClientConfig(string clientId, string clientSecret, string stsUrl)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            StsUrl = stsUrl;
        }
    }
}
