using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;

namespace Identity.Product.Services
{
	public static class ProfileCache
	{

		// Cache the full profile info under a filename that comes from its version numbers.
		public static void Write(UserProfile data, ProductData product)
		{
			// We only cache to the first of possibly several folders provided
			if (!product.ProfileCacheFolders.Any() || string.IsNullOrWhiteSpace(product.ProfileCacheFolders.First())) return;

			// File name is the per-user prefix plus Major.Minor, e.g. "DOMAINUser1.usr.3.2" for
			// profile version 3.2.4.
			HelpersImpl.CacheUserProfile(data, Path.Combine(product.ProfileCacheFolders.First(), GetCacheFilename(data)));
		}

		// This writes a cache as if the given UserProfile came from version x.y.
		// Exists only for unit testing; do not let the client call this method.
		public static void WriteAs(UserProfile data, string filename)
		{
			// Writes to exactly the given path, with no version-based name or folder checks.
			HelpersImpl.CacheUserProfile(data, filename);
		}


		// Try to retrieve the cached profile into the current profile writer.
		public static void Restore(UserProfile data, ProductData product)
		{
			// We only retrieve from the folders provided
			if (!product.ProfileCacheFolders.Any()) return;

			// Search order: each folder's current-version file first, then that folder's legacy
			// versions in list order; the first successful restore stops the search.
			foreach (var cacheFolder in product.ProfileCacheFolders)
			{
				// Blank folder entries are skipped rather than combined into a relative path.
				if (string.IsNullOrWhiteSpace(cacheFolder)) continue;

				var fileInfo = Path.Combine(cacheFolder, GetCacheFilename(data));
				if (RestoreFrom(fileInfo, data)) return;

				foreach (var legacyVersion in product.ProfileCacheLegacyVersions)
				{
					// Legacy entries are "x.y" strings used as they stand to build the file name.
					if (string.IsNullOrWhiteSpace(legacyVersion)) continue;
					fileInfo = Path.Combine(cacheFolder, getVersionFilename(legacyVersion));
					if (RestoreFrom(fileInfo, data)) return;
				}
			}
		}

		// Restore user profile from the given cache file
		public static bool RestoreFrom(string filename, UserProfile data)
		{
			// Don't look for cache files that don't exist
			return File.Exists(filename) && HelpersImpl.RestoreUserProfileFromCache(data, filename);
		}

		// This allows us to standardize make/break for various reasons.
		public static bool ParseVersion(string path, out Version version, string cacheFilenamePrefix = null)
		{
			version = null;
			var filename = Path.GetFileName(path);
			if (string.IsNullOrEmpty(filename)) return false;

			// Anchored at both ends, so only names of the exact form prefix + digits.digits match;
			// "prefix3.2.1" or "prefix3" fail.
			var rx = new Regex($@"^{Regex.Escape(cacheFilenamePrefix ?? GetCacheFilenamePrefix())}(?<version>\d+\.\d+)$");
			var matches = rx.Matches(filename);
			if (matches.Count == 1)
			{
				version = new Version(matches[0].Groups["version"].Value);
				return true;
			}

			// couldn't match, could be a cache file name we don't know how to read or an unrelated file.
			return false;
		}

		// Exists in case you need to know what the cache filename starts with, e.g. for wildcard
		// searching for a file to delete when uninstalling.
		public static string GetCacheFilenamePrefix()
		{
			// Name comes from the current Windows account, so each account on the machine has its
			// own cache files.
			return SanitizeForFilename(WindowsIdentity.GetCurrent().Name)
			       + ".usr.";
		}

		// Certain chars are not allowed in a filename, in particular "\" since we copy a name
		// like "DOMAIN\User1" from the WindowsIdentity. 
		// Use Regex.Escape() to fix the problem for Regex pattern strings.
		public static string SanitizeForFilename(string input)
		{
			// Escaping keeps characters such as "\" and "]" from the invalid-name set from
			// breaking the character class.
			var rx = new Regex($@"[{Regex.Escape(new string(Path.GetInvalidFileNameChars()))}]");
			return rx.Replace(input, "");
		}

		public static string GetCacheFilename(UserProfile data)
		{
			var version = $"{data.Version.Major}.{data.Version.Minor}";
			return getVersionFilename(version);
		}

		private static string getVersionFilename(string version)
		{
			return GetCacheFilenamePrefix() + version;
		}

	}

	public static class Helpers
	{
		// Matching major version is a necessary but not-sufficient condition.
		public static bool MajorVersionGtEq(string a, string b)
		{
			var vA = new Version(asVersion(a));
			var vB = new Version(asVersion(b));
			return vA.Major >= vB.Major;
		}

		public static bool VersionCompare(string v1, string v2, Func<Version, Version, bool> comparer)
		{
			var vA = new Version(asVersion(v1));
			var vB = new Version(asVersion(v2));

			return comparer(vA, vB);
		}

		private static string asVersion(string s)
		{
			if (string.IsNullOrEmpty(s)) s = "0.0.0.0";

			var parts = s.Split('.').ToList();
			var max = parts.Count <= 4 ? parts.Count : 4;
			var sb = new StringBuilder();
			for (var i = 0; i < max; i++)
			{
				sb.Append((i == 0 ? "" : ".") + parts[i]);
			}

			// Only runs when there are fewer than four parts; with more, the count is negative and
			// nothing is appended.
			for (var j = 0; j < (4 - parts.Count); j++)
			{
				sb.Append(".0");
			}

			return sb.ToString();
		}

	}
}
