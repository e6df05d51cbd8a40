/*
 * Builds the OAuth objects from the ObsaDex token provider library out of local credentials and a
 * saved profile. The client configuration combines the credentials with the sign-in server URI
 * taken from settings. The profile's token and user details become an ObsaDexAccessToken.
 * AccessTokenProvider wires the two, together with the asset base URL and the shared HttpClient,
 * into a provider subclass that starts from that earlier sign-in.
 */
namespace Identity.Product.Services.Impl
{
    using System;
    using System.Globalization;
    using System.Net.Http;

    using Model;

    using ObsaDex.CloudServices.OAuthAccessTokenProvider;

    using Translations = Model.Translations;

    /// <summary>
    /// Class to create third party objects, for example virtual web interface implementations that wrap OAuthAccessTokenProvider.
    /// </summary>
    public static class OAuthObjectFactory
    {
        /// <summary>
        /// Client ID and secret come from the credentials, and the server URI is resolved through
        /// ServerUri.Signin from the settings.
        /// </summary>
        public static OAuthClientConfig OAuthClientConfig(OAuth2Credentials credentials)
        {
            return new OAuthClientConfig(
                credentials.ClientIdentifier,
                credentials.ClientSecretKey,
                ServerUri.Signin.Instance.GetServerUriFromSettings());
        }

        /// <summary>
        /// Converts the UserProfile into a type that stub can understand.
        /// </summary>
        /// <param name="profile">UserProfile currency.</param>
        /// <returns>Stub type ObsaDexAccessToken.</returns>
        public static ObsaDexAccessToken ObsaDexAccessToken(UserProfile profile)
        {
            // Copies field by field, so profile.Token and profile.User must both be non-null.
            // IsActivated is turned into the invariant strings "True" or "False".
            return new ObsaDexAccessToken
                       {
                           CreationTime = profile.Token.CreationTime,
                           AccessToken = profile.Token.AccessToken,
                           ExpiresIn = profile.Token.ExpiresIn,
                           RefreshToken = profile.Token.RefreshToken,
                           TokenType = profile.Token.TokenType,
                           Scope = profile.Token.Scope,
                            DisplayName = profile.User.DisplayName,
                            EmailAddress = profile.User.EmailAddress,
                           IsActivated = profile.Token.IsActivated.ToString(CultureInfo.InvariantCulture),
                           ObsadexId = profile.Token.ObsaDexId
                       };
        }

        /// <summary>
        /// The HttpClient is passed through unchanged, so the caller controls its lifetime and
        /// sharing.
        /// </summary>
        public static IOauth2AccessTokenProvider AccessTokenProvider(
            ObsaDexAccessToken tokenRepresentingPriorSignin, 
            OAuth2Credentials credentials, 
            HttpClient httpClient)
        {
            return new SimpleAccessTokenProviderVirtual(
                tokenRepresentingPriorSignin, 
                OAuthClientConfig(credentials), 
                new Uri(Translations.signinOpen_AssetBaseUrl), 
                httpClient);
        }
        /// <summary>
        /// Type reason:  Need test double for constructor.
        /// </summary>
        class SimpleAccessTokenProviderVirtual : SimpleAccessTokenProvider
        {
            /// <summary>
            /// The base constructor is given an empty string as its first argument, and the earlier
            /// token is supplied afterwards through the inherited field.
            /// </summary>
            public SimpleAccessTokenProviderVirtual(
                ObsaDexAccessToken tokenRepresentingPriorSignin,
                OAuthClientConfig oAuthConfig,
                Uri loginPageBaseUri,
                HttpClient httpClient)
                : base(string.Empty, oAuthConfig, loginPageBaseUri, httpClient)
            {
                // Runs after the base constructor, so this assignment determines the token the
                // provider starts with.
                _obsaDexAccessToken = tokenRepresentingPriorSignin;
            }

        }
    }
}
