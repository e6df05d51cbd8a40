/*
 * Builds the presentation API clients, handing each one the single ApiConfig and HttpClient given
 * at construction, so they share one connection pool and base URL. Every call returns a new
 * instance. The token provider is supplied per call, so clients for different users can exist side
 * by side.
 */
using System.Net.Http;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    public class PresentApiFactory : IPresentApiFactory
    {
        public PresentApiFactory(ApiConfig config, HttpClient httpClient)
        {
            m_config = config;
            m_httpClient = httpClient;
        }

        public IUserApi CreateUserApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new UserApi(accessTokenProvider, m_config, m_httpClient);
        }

        public IMediaApi CreateMediaApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new MediaApi(accessTokenProvider, m_config, m_httpClient);
        }

        /// <summary>
        /// Unlike the other clients, this one takes no token provider.
        /// </summary>
        public IInstanceInformationApi CreateInstanceInformationApi()
        {
            return new InstanceInformationApi(m_config, m_httpClient);
        }

        public IGroupApi CreateGroupApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new GroupApi(accessTokenProvider, m_config, m_httpClient);
        }

        public IFolderApi CreateFolderApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new FolderApi(accessTokenProvider, m_config, m_httpClient);
        }

        private readonly ApiConfig m_config;
        private readonly HttpClient m_httpClient;
    }
}
