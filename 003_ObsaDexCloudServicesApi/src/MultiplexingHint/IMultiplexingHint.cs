namespace ObsaDex.CloudServices.Api.MultiplexingHint
{
	/// <summary>
	/// A request header that directs a request to a multiplexing cluster.
	/// </summary>
	public interface IMultiplexingHint
	{
		string GetName();

		string GetValue();
	}
}
