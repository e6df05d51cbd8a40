using System;

namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Factory for parsing a multiplexing hint from the HTTP header string.
	/// </summary>
	public class MultiplexingHintFactory : IMultiplexingHintFactory
	{
		/// <summary>
		/// Determine the multiplexing hint from the header value.
		/// </summary>
		/// <param name="headerValue">The string value populated from the incoming HTTP request header.</param>
		/// <returns>The parsed multiplexing hint.</returns>
		public IMultiplexingHint CreateFromHeaderValue(string headerValue)
		{
			// A null header value throws NullReferenceException. Prefixes match
			// case-insensitively, and the length check sends a bare prefix on to the fallback
			// below instead of giving an empty group.
			if (headerValue.StartsWith("<client-group-prefix>", StringComparison.OrdinalIgnoreCase) && headerValue.Length > "<client-group-prefix>".Length)
			{
				return new ClientGroupMultiplexingHint(headerValue.Substring("<client-group-prefix>".Length));
			}

			// This check comes after the group check, so a value matching the group prefix never
			// reaches here.
			if (headerValue.StartsWith("<client-id-prefix>", StringComparison.OrdinalIgnoreCase) && headerValue.Length > "<client-id-prefix>".Length)
			{
				return new ClientIdMultiplexingHint(headerValue.Substring("<client-id-prefix>".Length));
			}

			// Any value without a known prefix becomes the client id whole, including a bare
			// prefix. For example, a value with no prefix and text "abc" yields client id "abc".
			return new ClientIdMultiplexingHint(headerValue);
		}
	}
}
