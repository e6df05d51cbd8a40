// ReSharper disable InconsistentNaming
namespace Identity.Product.Services.Interfaces {
    using System.Collections.Generic;
    using System.IdentityModel.Tokens.Jwt;
    using System.Security.Claims;

    /// <summary>
    /// Wraps a JWT: DecryptToken takes the raw token string, and Payload and Claims expose the
    /// token's contents.
    /// </summary>
    public interface IJwtSecurityTokenWrapper {
        JwtPayload Payload { get; }
        IEnumerable<Claim> Claims { get; }
        void DecryptToken(string tokenString);
    }
}
