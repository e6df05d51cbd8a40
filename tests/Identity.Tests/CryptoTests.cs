/*
 * Checks that Crypto.Encrypt changes a non-ASCII token, that Crypto.Decrypt restores it, and that
 * an empty string encrypts to an empty string.
 */
using Identity.Product.Services.Impl;
using Xunit;

namespace Identity.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void TokenEncryptionRoundTrips()
        {
            var encrypted = Crypto.Encrypt("tøken-1");

            Assert.NotEqual("tøken-1", encrypted);
            Assert.Equal("tøken-1", Crypto.Decrypt(encrypted));
            Assert.Equal(string.Empty, Crypto.Encrypt(string.Empty));
        }
    }
}
