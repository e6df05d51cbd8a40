/*
 * Turns an ObsaDexAccessToken from the OAuth access-token provider library into the program's own
 * Token model.
 */
namespace Identity.Product.Services.Interfaces {
    using Identity.Product.Services.Model;

    using ObsaDex.CloudServices.OAuthAccessTokenProvider;

    public interface IJwtToModelTokenConverter {
        Token Convert(ObsaDexAccessToken token);
    }
}
