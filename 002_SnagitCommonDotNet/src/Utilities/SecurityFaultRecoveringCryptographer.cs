/*
 * Wraps a cryptography engine so that a cryptographic error during decryption yields an empty
 * string instead of an exception, while encryption passes straight through.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace SnagitCommonDotNet.Utilities
{
	public class SecurityFaultRecoveringCryptographer
	{
		private readonly ICryptographyEngine m_cryptographyEngine;

		[SuppressMessage( "Maintainability", "CA1508:Avoid dead conditional code", Justification = "Better than Requires.NotNull to have an informative exception" )]
		public SecurityFaultRecoveringCryptographer( ICryptographyEngine cryptographyEngine )
		{
			// A null engine fails here, at construction, rather than at the first Encrypt or
			// Decrypt call.
			m_cryptographyEngine = cryptographyEngine ?? throw new ArgumentNullException();
		}

		public string Encrypt( string plainText )
		{
			return m_cryptographyEngine.Encrypt( plainText );
		}

		[SuppressMessage( "Design", "CA1031:Do not catch general exception types",
		                  Justification = "We purposefully want to ignore a list of different decryption errors." )]
		public string Decrypt( string encryptedText )
		{
			try
			{
				// Only CryptographicException is caught; any other exception from the engine
				// propagates, and callers cannot tell an empty decrypted value from a failure.
				return m_cryptographyEngine.Decrypt( encryptedText );
			}
			catch( CryptographicException )
			{
				// We might get a security exception here because of the key being
				//  deleted or corrupted.
				return string.Empty;
			}
		}
	}
}
