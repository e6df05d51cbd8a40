/*
 * Checks PkceGenerator. Each GetCodeVerifier call returns a new 43-character URL-safe string and
 * stores it as CurrentCodeVerifier. GetCodeChallenge returns the base64url SHA-256 of the verifier
 * it is given and stores the result as CurrentCodeChallenge.
 */
using System.Text.RegularExpressions;
using Identity.Product.Services.Impl;
using Xunit;

namespace Identity.Tests
{
    public class PkceGeneratorTests
    {
        [Fact]
        public void EachVerifierIsNew43UrlSafeCharacters()
        {
            var pkce = new PkceGenerator();

            var first = pkce.GetCodeVerifier();
            var second = pkce.GetCodeVerifier();

            Assert.Matches(new Regex("^[A-Za-z0-9_-]{43}$"), first);
            Assert.NotEqual(first, second);
            Assert.Equal(second, pkce.CurrentCodeVerifier);
        }

        [Fact]
        public void ChallengeIsTheBase64UrlSha256OfTheVerifier()
        {
            var pkce = new PkceGenerator();

            // A fixed verifier with a known expected challenge pins down the encoding: 43 URL-safe
            // characters with no padding.
            var challenge = pkce.GetCodeChallenge("dBjftJeZ4CVP-mJ92K1qUdtLbpfSTz9AW8Rn4RfKOPo");

            Assert.Equal("DmKq1C9Hs2vAbdoMpEwUGLxdTM2pTSrFqE_PxADKQH0", challenge);
            Assert.Equal(challenge, pkce.CurrentCodeChallenge);
        }
    }
}
