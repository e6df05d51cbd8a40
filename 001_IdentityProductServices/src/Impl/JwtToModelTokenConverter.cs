/*
 * Turns an ObsaDex access token into the app's Token model. It parses the JWT through the injected
 * wrapper, then reads issue time, expiry, scope and two claims from it. Any missing or unreadable
 * required part yields an empty Token instead of a partly filled one.
 */
using System;
using System.Linq;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Identity.Product.Services.Impl
{
    public class JwtToModelTokenConverter : IJwtToModelTokenConverter
    {
        private readonly IJwtSecurityTokenWrapper _tokenWrapper;

        public JwtToModelTokenConverter(IJwtSecurityTokenWrapper tokenWrapper)
        {
            _tokenWrapper = tokenWrapper;
        }

        public Model.Token Convert(ObsaDexAccessToken token)
        {
            // A null token or a null access token returns an empty Token before any parsing
            // happens.
            if (((ObsaDexPublicClientSafeAccessToken)token)?.AccessToken == null)
            {
                return new Model.Token();
            }

            // The wrapper keeps the parsed Payload and Claims as state, and they are read right
            // after this call, so two conversions must not share the wrapper concurrently.
            _tokenWrapper.DecryptToken(((ObsaDexPublicClientSafeAccessToken)token).AccessToken);
            var payload = _tokenWrapper.Payload; // the decrypted access token

            var new_token = new Model.Token();
            try
            {
                new_token.AccessToken = ((ObsaDexPublicClientSafeAccessToken)token).AccessToken;
                new_token.RefreshToken = token.RefreshToken;
                // The issued-at claim, in Unix seconds, becomes a local-time CreationTime.
                var expiryTimeInHuman = (long)payload[Translations.TrifectaToken_issued_at];
                new_token.CreationTime = DateTimeOffset.FromUnixTimeSeconds(expiryTimeInHuman).DateTime.ToLocalTime();
                var lifeTimeExpiryPosixTime = (long)payload[Translations.TrifectaToken_expires];
                // ExpiresIn is the number of seconds left from now. For example, an expiry claim
                // of now+3600 gives 3600, and an already expired token gives a negative value.
                new_token.ExpiresIn = (int)(lifeTimeExpiryPosixTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                // Space-separated scopes become comma-separated, so "openid profile" becomes
                // "openid,profile"; a missing scope value stays null.
                new_token.Scope = ((string)payload[Translations.TrifectaToken_scope])?.Replace(' ', ',');
                new_token.TokenType = ((ObsaDexPublicClientSafeAccessToken)token).TokenType;
                new_token.ObsaDexId =
                    _tokenWrapper.Claims.Single(x => x.Type.Contains(Translations.TrifectaToken_idpklweb)).Value;
                bool.TryParse(_tokenWrapper.Claims.Single(x => x.Type.Contains(Translations.TrifectaToken_activated_claim)).Value,
                        out bool isActivated);
                new_token.IsActivated = isActivated;
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                return new Model.Token();
            }
            catch (System.InvalidOperationException)
            {
                return new Model.Token();
            }
            return new_token;
        }
   }
}
