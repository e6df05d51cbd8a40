namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Request body naming several items at once; sent as {"Ids": ...}.
	/// </summary>
	public class BatchRequest<T>
	{
		public BatchRequest(T ids)
		{
			Ids = ids;
		}

		public T Ids { get; }
	}
}
