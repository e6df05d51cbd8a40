using System;
using SnagitCommonDotNet.Utilities;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// Gives plugins access to app state and behaviors.
	/// </summary>
	internal sealed class ProtocolContext : IProtocolContext, IProtocolContextInterop
	{
		/// <summary>
		/// This is the URL scheme that plugins can listen for activation events on. Snagit uses the 'equls' protocol
		/// which is registered to activate Snagit passing the message along. Plugins
		/// can listen for these events on this interface.
		/// </summary>
		public string ProtocolScheme => "equls";

		/// <summary>
		/// Raised when a protocol string is received. The given string is what activated Snagit, usually the equls protocol.
		/// The plugin can inspect this string and take appropriate action.
		/// </summary>
		public event EventHandler<ProtocolEventArgs> ProtocolStringReceived;

		/// <summary>
		/// Forwards the raw activation string to every subscriber; callers pass it through
		/// unparsed, so each plugin must inspect and validate it itself.
		/// </summary>
		public void FireProtocolEvent(string protocolStr)
		{
			// SafeRaise is used so raising with no subscribers does not throw on a null event
			// field.
			ProtocolStringReceived.SafeRaise(this, new ProtocolEventArgs(protocolStr));
		}

	}
}
