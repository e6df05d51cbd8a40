/*
 * Hands out an HttpClient for code that sends HTTP requests.
 */
namespace Identity.Product.Services.Interfaces {
    using System.Net.Http;

    public interface IHttpClientFactory  {
        HttpClient GetHttpClient();
    }
}
