/*
 * Tests how license keys are filtered against a product version string and how fetched activation
 * keys become License objects. The conveyor test reaches private members of ActivationKeyConveyor
 * through reflection: it reads the product-name table, then invokes the per-key mapping for every
 * name in upper and lower case, and for one name that is not in the table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.KeyConveyor;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.Api.Apis.Activation;
using Xunit;

namespace Identity.Tests
{
    public class KeyTests
    {
        /// <summary>
        /// Builds a license whose key and version come from the same string, with an optional
        /// counterfeit flag.
        /// </summary>
        static License Key(string version, bool counterfeit = false) =>
            new License { Key = "key-" + version, ProductVersion = version, IsCounterfeitKey = counterfeit };

        [Fact]
        public void GenuineKeysOfTheProductsMajorVersionOrLaterAreValid()
        {
            var keys = new[] { Key("2022.0"), Key("2023.0"), Key("2024.0"), Key("2025.0", true) };

            // For product version 2023.1, the 2022.0 key is below the major version and the 2025.0
            // key is counterfeit, so 2023.0 and 2024.0 remain. The 2023.0 key counts as valid even
            // though it is lower than 2023.1.
            var valid = KeyFilterer.ValidKeysForVersion(keys, "2023.1");

            Assert.Equal(new[] { "2023.0", "2024.0" }, valid.Select(k => k.ProductVersion));
        }

        [Fact]
        public void HighestInvalidKeyLeavesCounterfeitKeysOut()
        {
            var keys = new[] { Key("2021.5"), Key("2022.0"), Key("2025.0", true) };

            // Both 2021.5 and 2022.0 are below 2023, and the counterfeit 2025.0 is left out, so
            // 2022.0 is the highest invalid key.
            Assert.Equal("2022.0", KeyFilterer.InvalidKeyWithHighestVersion(keys, "2023.1").ProductVersion);
        }

        // RetrieveKeysAsync needs a ProductData, which Mono cannot load (PresentationCore), so the
        // mapping of each fetched key is reached directly; names come from the conveyor's own table.
        [Fact]
        public void FetchedKeyGetsTheProductIdOfItsNameInAnyCase()
        {
            // The table property and the mapping method are both private instance members, so the
            // lookups need NonPublic together with Instance.
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            var conveyor = new ActivationKeyConveyor();
            var table = (Dictionary<string, int>)typeof(ActivationKeyConveyor).GetProperty("ProductNameDictionary", Private).GetValue(conveyor);
            // A local function wraps the private mapping and feeds it a ProductKey with the given
            // product name, version 2024.0 and a multi-user license type.
            License Fetched(string product) => (License)typeof(ActivationKeyConveyor).GetMethod("ProductKeyToLicense", Private).Invoke(conveyor, new object[]
            {
                new ProductKey { Key = "K-1", KeyItem = new KeyItem { Product = product, Version = "2024.0", LicenseType = LicenseType.MultiUser } }
            });

            // Every table entry must map to its id whatever the case of the name.
            Assert.All(table, entry => Assert.Equal(entry.Value, Fetched(entry.Key.ToUpperInvariant()).ProductId));
            Assert.All(table, entry => Assert.Equal(entry.Value, Fetched(entry.Key.ToLowerInvariant()).ProductId));
            // An unknown name yields product id 0, but the license type still carries across.
            Assert.Equal(0, Fetched("Unknown").ProductId);
            Assert.Equal(License.KeyTypeEnum.MultiUser, Fetched("Unknown").KeyType);
        }
    }
}
