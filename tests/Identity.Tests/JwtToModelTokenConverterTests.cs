/*
 * Builds unsigned JWTs with JwtSecurityTokenHandler and checks how JwtToModelTokenConverter maps
 * their claims onto the model token. The issue time becomes a local creation time, exp becomes the
 * seconds remaining, the space-separated scope becomes a comma-separated one, idpklweb becomes
 * ObsaDexId and activated_claim becomes IsActivated. Without activated_claim, the converter yields
 * a token with no access token and no id.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using Identity.Product.Services.Impl;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Xunit;

namespace Identity.Tests
{
    public class JwtToModelTokenConverterTests
    {
        /// <summary>
        /// A fixed issue time in Unix seconds lets the test compute the expected creation time
        /// exactly.
        /// </summary>
        const long IssuedAt = 1700000000;

        static ObsaDexAccessToken AccessToken(bool withActivatedClaim)
        {
            // exp is one hour after the current time, so ExpiresIn lands at or just under 3600
            // once the seconds spent before conversion are taken off.
            var payload = new JwtPayload
            {
                { "iat", IssuedAt },
                { "exp", DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600 },
                { "scope", "openid profile" },
                { "idpklweb", "user-1" }
            };
            if (withActivatedClaim)
            {
                payload.Add("activated_claim", "True");
            }
            // A JwtHeader built without signing credentials makes the written token unsigned.
            var jwt = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(new JwtHeader(), payload));
            return new ObsaDexAccessToken { AccessToken = jwt, RefreshToken = "refresh-1", TokenType = "Bearer" };
        }

        [Fact]
        public void ClaimsBecomeTheModelToken()
        {
            var token = new JwtToModelTokenConverter(new JwtSecurityTokenWrapper()).Convert(AccessToken(true));

            Assert.Equal("refresh-1", token.RefreshToken);
            Assert.Equal("Bearer", token.TokenType);
            // The expected value is the issue instant turned into local time.
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(IssuedAt).DateTime.ToLocalTime(), token.CreationTime);
            Assert.InRange(token.ExpiresIn, 3590, 3600);
            Assert.Equal("openid,profile", token.Scope);
            Assert.Equal("user-1", token.ObsaDexId);
            Assert.True(token.IsActivated);
        }

        [Fact]
        public void AMissingClaimGivesAnEmptyToken()
        {
            var token = new JwtToModelTokenConverter(new JwtSecurityTokenWrapper()).Convert(AccessToken(false));

            Assert.Null(token.AccessToken);
            Assert.Null(token.ObsaDexId);
        }
    }
}
