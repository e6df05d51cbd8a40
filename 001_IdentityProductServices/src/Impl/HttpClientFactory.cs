using System.Net.Http;

using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Web interface that provides an instance of HttpClient.
    /// </summary>
    public class HttpClientFactory : IHttpClientFactory
    {
        /// <summary>
        /// One shared instance for the whole process, so sockets are reused instead of a client
        /// being created per request.
        /// </summary>
        private static readonly HttpClient s_httpClient = new HttpClient();

        /// <summary>
        /// Gets an instance of <see cref="HttpClient"/>.
        /// For more information see https://msdn.microsoft.com/en-us/library/system.net.http.httpclient(v=vs.118).aspx
        /// </summary>
        /// <returns>An instance of HttpClient</returns>
        public HttpClient GetHttpClient()
        {
            return s_httpClient;
        }
    }
}
