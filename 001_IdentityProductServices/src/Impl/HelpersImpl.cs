/*
 * Persists a user profile as indented UTF-8 XML encrypted with Crypto, and reads it back. Writing
 * serializes into memory, encrypts the bytes and overwrites the file. Reading loads the file,
 * decrypts it, deserializes it and copies the result into the caller's existing profile object.
 * Failures on either path are logged and swallowed, so callers see only a skipped write or a false
 * or default result. MaskedKey hides all but the last five characters of a key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Identity.Product.Services.Model;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl
{
    internal static class HelpersImpl
    {
#pragma warning disable CA1031 // Do not catch general exception types
        public static void CacheUserProfile(UserProfile data, string filename)
        {
            var targetDir = new FileInfo(filename).DirectoryName;
            // A missing target directory skips caching silently; the directory is not created.
            if (targetDir == null || !Directory.Exists(targetDir))
            {
                return;
            }
            try
            {
                var xmlSerializer = XmlSerializer.FromTypes(new[] { typeof(UserProfile) })[0];
                var ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps the serializer from adding
                // its default namespace declarations to the root element.
                ns.Add(string.Empty, string.Empty);
                using (var stream = new MemoryStream())
                using (var textWriter = new XmlTextWriter(stream, new UTF8Encoding())
                {
                    Indentation = 4,
                    IndentChar = ' ',
                    Formatting = Formatting.Indented
                })
                {
                    xmlSerializer.Serialize(textWriter, data, ns);
                    // Crypto.Encrypt rewinds the memory stream itself, so the serialized XML is
                    // read from its start here.
                    using (var encrypted = Crypto.Encrypt(stream))
                    using (var destination = new FileStream(filename, FileMode.Create))
                    {
                        // The FileMode.Create destination truncates any earlier cache file before
                        // the encrypted bytes are copied in.
                        encrypted.CopyTo(destination);
                    }
                }
            }
            catch (Exception ex)
            {
                // Caching is best effort: any failure is logged and the caller carries on with no
                // error.
                Log.Exception(ex, "Microsoft.RTP", "oauth2", 52);
            }
        }

        public static bool RestoreUserProfileFromCache(UserProfile data, string filename)
        {
            var cachedProfile = DeserializeCacheFile<UserProfile>(filename);
            if (cachedProfile == null)
            {
                return false;
            }
            // The caller's instance is updated through MemberwiseCopy rather than replaced, and
            // true reports that this happened.
            data.MemberwiseCopy(cachedProfile);
            return true;
        }

        public static T DeserializeCacheFile<T>(string filename)
        {
            // A missing file returns default (null for reference types), which
            // RestoreUserProfileFromCache treats as a cache miss.
            if (!File.Exists(filename))
            {
                return default;
            }
            try
            {
                using (var stream = new MemoryStream())
                using (var source = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    source.CopyTo(stream);
                    stream.Position = 0;
                    var xmlSerializer = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                    // The decrypted stream is parsed with DTD processing prohibited and no
                    // resolver, so the XML cannot pull in external content.
                    using (var textReader = new XmlTextReader(Crypto.Decrypt(stream)) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                    {
                        return (T)xmlSerializer.Deserialize(textReader);
                    }
                }
            }
            catch (Exception ex)
            {
                // Decryption failures, such as a file written by another user, and malformed XML
                // both end up here and yield default.
                Log.Exception(ex, "Microsoft.RTP", "oauth2", 99);
            }
            return default;
        }
#pragma warning restore CA1031 // Do not catch general exception types
        /// <summary>
        /// A non-empty key becomes "xxxx-xxxx" plus its last five characters. For example,
        /// "ABCDE-12345" gives "xxxx-xxxx12345", and "123" is left-padded to "xx123", giving
        /// "xxxx-xxxxxx123". An empty key gives an empty string.
        /// </summary>
        public static string MaskedKey(string key)
        {
            return key.Length == 0
                    ? string.Empty
                    : "xxxx-xxxx" + (key.Length < 5 ? key.PadLeft(5, 'x') : key.Substring(key.Length - 5));
        }
    }
}
