/*
 * Sorts licence keys by whether they suit a product version. Counterfeit keys are excluded from
 * both the valid and the invalid sets. Among the non-counterfeit keys that are too old,
 * InvalidKeyWithHighestVersion picks the one with the highest major version.
 */
using System.Collections.Generic;
using System.Linq;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl
{
    internal static class KeyFilterer
    {
        internal static IReadOnlyCollection<License> ValidKeysForVersion(IEnumerable<License> keys, string productVersion)
        {
            // A key is valid when its major version is greater than or equal to the product's, as
            // checked by Helpers.MajorVersionGtEq.
            return keys.Where(k => IsValidForVersion(k, productVersion)).ToList();
        }

        static IReadOnlyCollection<License> InvalidKeysForVersion(IEnumerable<License> keys, string productVersion)
        {
            return keys.Where(k => !k.IsCounterfeitKey && !IsValidForVersion(k, productVersion)).ToList();
        }

        static bool IsValidForVersion(License key, string productVersion)
        {
            return !key.IsCounterfeitKey && Helpers.MajorVersionGtEq(key.ProductVersion, productVersion);
        }

        /// <summary>
        /// Returns null when there are no invalid keys. Because the comparison is greater-or-equal,
        /// a later key with the same major version replaces an earlier one, so the last of several
        /// equal keys wins.
        /// </summary>
        internal static License InvalidKeyWithHighestVersion(IEnumerable<License> keys, string productVersion)
        {
            License highest = null;
            foreach (var key in InvalidKeysForVersion(keys, productVersion))
            {
                if (highest == null || Helpers.MajorVersionGtEq(key.ProductVersion,highest.ProductVersion))
                {
                    highest = key;
                }
            }

            return highest;
        }
    }
}
