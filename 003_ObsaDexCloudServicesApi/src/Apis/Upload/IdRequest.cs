namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Request body naming one item; sent as {"Id": ...}.
	/// </summary>
	public class IdRequest<T>
	{
		public IdRequest(T id)
		{
			Id = id;
		}

		public T Id { get; }
	}
}
