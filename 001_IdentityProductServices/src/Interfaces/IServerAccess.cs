/*
 * Extends IConnection with the server calls used for sign-in. It can trade an authorization code,
 * redirect URI and PKCE code verifier for a Token, get a Token or User for a UserProfile, and
 * fetch or send a product survey.
 */
namespace Identity.Product.Services.Interfaces {
    using System;
    using System.Threading.Tasks;
    using Identity.Product.Services.Model;
    using Identity.Product.UI.Interfaces;

    public interface IServerAccess : IConnection {
        Task<Token> GetTokenAsync(string authcode, Uri redirectUri, string codeVerifier);
        Task<Token> GetTokenAsync(UserProfile profile);
        Task<User> GetUserAsync(UserProfile profile);
        Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile);
        /// <summary>
        /// Leaving out optUserIntoEmailMarketing sends false.
        /// </summary>
        Task<bool> SendSurveyAsync(ProductData product, UserProfile profile, bool optUserIntoEmailMarketing = false);
        void GetAccessToken(UserProfile profile);
    }
}
