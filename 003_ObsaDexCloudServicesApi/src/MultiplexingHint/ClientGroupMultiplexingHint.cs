namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Value object Multiplexing hint to be passed to MDC as to direct a request
	/// to the mulitplexing cluster for a specific client group.
	/// </summary>
	public class ClientGroupMultiplexingHint : IMultiplexingHint
	{
		/// <summary>
		/// This is the client group named in the header value. It is not checked, so it may be null
		/// or empty.
		/// </summary>
		private readonly string m_ClientGroup;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientGroupMultiplexingHint"/> class.
		/// </summary>
		/// <param name="clientGroup">The client group.</param>
		public ClientGroupMultiplexingHint(string clientGroup)
		{
			m_ClientGroup = clientGroup;
		}

		/// <summary>
		/// Get the name of the hint to be used in a web request header.
		/// </summary>
		/// <returns>Name of the hint to be used in a web request header.</returns>
		public string GetName()
		{
			// Both hint kinds use the same header name. Only the value's prefix tells them apart,
			// which the factory relies on.
			return "<multiplexing-hint-header>";
		}

		/// <summary>
		/// Get the value of the hint to be passed in a web request header.
		/// </summary>
		/// <returns>The value of the hint to be passed in a web request header.</returns>
		public string GetValue()
		{
			// A null group yields the prefix alone. The factory would parse that back as a client
			// id hint.
			return "<client-group-prefix>" + m_ClientGroup;
		}
	}
}
