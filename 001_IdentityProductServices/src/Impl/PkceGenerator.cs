/*
 * Creates PKCE values for an OAuth authorization request. GetCodeVerifier makes a random verifier,
 * and GetCodeChallenge hashes a given verifier with SHA-256. Each method stores its latest result
 * in a property, so a caller must pass the verifier it received into GetCodeChallenge to keep the
 * pair matched.
 */
using System.Security.Cryptography;
using System.Text;
using Identity.Product.Services.Interfaces;
using Microsoft.IdentityModel.Tokens;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// https://tools.ietf.org/html/rfc7636
    /// </summary>
    public class PkceGenerator : IPkceGenerator
    {
        public string CurrentCodeVerifier { get; private set; }

        public string CurrentCodeChallenge { get; private set; }

        public string GetCodeVerifier()
        {
            var rngGenerator = RandomNumberGenerator.Create();
            // 32 random bytes encode to 43 base64url characters, because the encoder drops the
            // trailing '=' padding.
            byte[] tokenData = new byte[32];
            rngGenerator.GetBytes(tokenData);
            CurrentCodeVerifier = Base64UrlEncoder.Encode(tokenData);
            return CurrentCodeVerifier;
        }

        public string GetCodeChallenge(string codeVerifier)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // The SHA-256 hash of the verifier's UTF-8 bytes is 32 bytes, which also encodes
                // to a 43-character challenge.
                var challengeBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(codeVerifier));
                CurrentCodeChallenge = Base64UrlEncoder.Encode(challengeBytes);
            }

            return CurrentCodeChallenge;
        }
    }
}
