/*
 * Exchanges license keys with a server for one product and user profile. Init receives the
 * product, the profile and the HTTP client factory. RetrieveKeysAsync returns License entries, and
 * SendKeyAsync sends a key.
 */
namespace Identity.Product.Services.Interfaces {
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Identity.Product.Services.Model;

    public interface IKeyConveyor {
        void Init(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory);
        Task<List<License>> RetrieveKeysAsync();
        Task SendKeyAsync();
    }
}
