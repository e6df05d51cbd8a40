namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// Outcome of one item in a batch request; only Ok items carry a result.
	/// </summary>
	public enum BatchItemResultStatusEnum
	{
		Ok,
		NotFound,
		Error
	}
}
