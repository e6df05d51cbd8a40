namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// Parses a multiplexing hint from its header value.
	/// </summary>
	public interface IMultiplexingHintFactory
	{
		IMultiplexingHint CreateFromHeaderValue(string headerValue);
	}
}
