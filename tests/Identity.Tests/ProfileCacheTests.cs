/*
 * Exercises ProfileCache against files in a new temporary folder, which Dispose deletes along with
 * its contents. WriteAs saves a profile to a path, RestoreFrom fills a new UserProfile from that
 * file and reports whether it succeeded, and ParseVersion reads a version from a file name built
 * on GetCacheFilenamePrefix. The tests cover the current file name, a legacy version name and
 * content that does not decrypt.
 */
using System;
using System.IO;
using System.Text;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using Xunit;

namespace Identity.Tests
{
    public class ProfileCacheTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets a folder of
        /// its own.
        /// </summary>
        readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Fills in the user, token and license parts, so the tests can see which of them the cache
        /// keeps.
        /// </summary>
        static UserProfile SignedInProfile()
        {
            var profile = new UserProfile { HasAccount = true };
            profile.User.DisplayName = "Ann";
            profile.Token.AccessToken = "access-1";
            profile.Token.ObsaDexId = "user-1";
            profile.License.Key = "KEY-12345";
            return profile;
        }

        [Fact]
        public void CacheIsWrittenEncryptedAndReadBackWithoutTheLicense()
        {
            var profile = SignedInProfile();
            var file = Path.Combine(_folder, ProfileCache.GetCacheFilename(profile));

            ProfileCache.WriteAs(profile, file);
            var restored = new UserProfile();

            // The raw bytes, read as UTF-8, must not contain the access token text, so the token
            // is not stored as plain text.
            Assert.DoesNotContain("access-1", Encoding.UTF8.GetString(File.ReadAllBytes(file)));
            Assert.True(ProfileCache.RestoreFrom(file, restored));
            Assert.True(restored.IsSignedIn);
            Assert.True(restored.HasAccount);
            Assert.Equal("Ann", restored.User.DisplayName);
            Assert.Equal("user-1", restored.Token.ObsaDexId);
            // The license key was set on the written profile but does not come back, so the cache
            // leaves it out.
            Assert.Null(restored.License.Key);
        }

        [Fact]
        public void CacheUnderALegacyVersionNameIsRecognisedAndReadBack()
        {
            // The prefix followed by 0.9 is read as version 0.9, while appending .1 to the name
            // makes ParseVersion reject it.
            var file = Path.Combine(_folder, ProfileCache.GetCacheFilenamePrefix() + "0.9");

            ProfileCache.WriteAs(SignedInProfile(), file);
            var restored = new UserProfile();

            Assert.True(ProfileCache.ParseVersion(file, out var version));
            Assert.Equal(new Version(0, 9), version);
            Assert.False(ProfileCache.ParseVersion(file + ".1", out _));
            Assert.True(ProfileCache.RestoreFrom(file, restored));
            Assert.Equal("access-1", restored.Token.AccessToken);
        }

        [Fact]
        public void AFileThatDoesNotDecryptRestoresNothing()
        {
            var file = Path.Combine(_folder, "broken");
            // Three arbitrary bytes cannot be decrypted, so RestoreFrom returns false rather than
            // filling the profile.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });

            Assert.False(ProfileCache.RestoreFrom(file, new UserProfile()));
        }
    }
}
