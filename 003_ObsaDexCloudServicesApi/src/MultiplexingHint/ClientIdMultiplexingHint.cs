namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Value object Multiplexing hint to be passed to MDC as to direct a request
	/// to the mulitplexing cluster for a specific client id.
	/// </summary>
	public class ClientIdMultiplexingHint : IMultiplexingHint
	{
		/// <summary>
		/// This is the client id named in the header value. It is not checked, so it may be null or
		/// empty.
		/// </summary>
		private readonly string m_ClientId;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientIdMultiplexingHint"/> class.
		/// </summary>
		/// <param name="clientId">The client id.</param>
		public ClientIdMultiplexingHint(string clientId)
		{
			m_ClientId = clientId;
		}

		/// <summary>
		/// Get the name of the hint to be used in a web request header.
		/// </summary>
		/// <returns>Name of the hint to be used in a web request header.</returns>
		public string GetName()
		{
			// The header name is shared with the client group hint, so the value's prefix is what
			// distinguishes the two.
			return "<multiplexing-hint-header>";
		}

		/// <summary>
		/// Get the value of the hint to be passed in a web request header.
		/// </summary>
		/// <returns>The value of the hint to be passed in a web request header.</returns>
		public string GetValue()
		{
			// A null id yields the prefix alone. The factory would read that back as a client id
			// equal to the prefix text.
			return "<client-id-prefix>" + m_ClientId;
		}
	}
}
