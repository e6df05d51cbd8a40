/*
 * Parses a compact JWT string and exposes its payload and claims as properties; each DecryptToken
 * call overwrites both with the new token's values.
 */
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    public class JwtSecurityTokenWrapper : IJwtSecurityTokenWrapper
    {
        public JwtPayload Payload { get; private set; }

        public IEnumerable<Claim> Claims { get; private set; }

        public void DecryptToken(string tokenString)
        {
            var newToken = new JwtSecurityToken(tokenString);
            Payload = newToken.Payload;
            Claims = newToken.Claims;
        }
    }
}
