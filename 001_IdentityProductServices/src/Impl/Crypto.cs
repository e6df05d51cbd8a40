/*
 * Wraps Windows DPAPI (ProtectedData) in the current-user scope to encrypt and decrypt both
 * strings and streams. The string methods turn chars into raw two-byte units, protect them and
 * return Base64, and decryption undoes each step in reverse. The stream methods read the whole
 * input from position 0 into one array, protect or unprotect it, and hand back a new MemoryStream
 * rewound to 0. Output from one user's scope can only be unprotected under that same user.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl
{
    ///<summary>
    /// Interface to access the WinAPI Data protection feature
    ///</summary>
    public static class Crypto
    {
        /// <summary>
        /// Passed as the entropy argument on every Protect and Unprotect call, so both directions
        /// must use this same array.
        /// </summary>
        private static readonly byte[] s_entropyBits = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };

        public static string Encrypt(string input)
        {
            // Null and empty both map to empty, so an empty result from Decrypt cannot be told
            // apart from a null input.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // Each char is copied as two bytes in memory order, so "ab" becomes a 4-byte buffer.
            var unicodeBytes = new byte[input.Length * 2];
            Buffer.BlockCopy(input.ToCharArray(), 0, unicodeBytes, 0, unicodeBytes.Length);
            return Convert.ToBase64String(ProtectedData.Protect(unicodeBytes, s_entropyBits, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            var encryptedBytes = ProtectedData.Unprotect(Convert.FromBase64String(input), s_entropyBits, DataProtectionScope.CurrentUser);
            // Halving the decrypted byte count restores the char count, e.g. 4 bytes back to "ab".
            var chars = new char[encryptedBytes.Length / 2];
            Buffer.BlockCopy(encryptedBytes, 0, chars, 0, encryptedBytes.Length);
            return new string(chars);
        }

        public static MemoryStream Encrypt(Stream input)
        {
            return WriteBytesToStream(ProtectedData.Protect(GetBytesFromStream(input), s_entropyBits, DataProtectionScope.CurrentUser));
        }

        public static MemoryStream Decrypt(Stream input)
        {
            return WriteBytesToStream(ProtectedData.Unprotect(GetBytesFromStream(input), s_entropyBits, DataProtectionScope.CurrentUser));
        }

        private static byte[] GetBytesFromStream(Stream input)
        {
            // Rewinds first so a stream that was just written to is read from its start; the
            // stream must be seekable.
            input.Position = 0;
            var bufferLength = (int)input.Length;
            var buffer = new byte[bufferLength];
            // Only one Read call is made; if it returns fewer bytes, the mismatch is logged and
            // the buffer is returned anyway.
            if (input.Read(buffer, 0, bufferLength) != bufferLength)
            {
                Log.Error("Could not read the encrypted user profile from cache!", "Microsoft.RTP", "oauth2", 85);
            }
            return buffer;
        }

        private static MemoryStream WriteBytesToStream(byte[] bytes)
        {
            MemoryStream memStream = null;
            try
            {
                memStream = new MemoryStream();
                memStream.Write(bytes, 0, bytes.Length);
                // Rewound so callers can CopyTo or read from the start without seeking themselves.
                memStream.Position = 0;
                return memStream;
            }
            catch (Exception ex)
            {
                // On failure the partly built stream is closed before the exception is logged and
                // rethrown to the caller.
                memStream?.Close();
                Log.Exception(ex, "Microsoft.RTP", "oauth2", 105);
                throw;
            }
        }
    }
}
