namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	/// <summary>
	/// What completing an upload does when the file already has stored content. Sent as a number.
	/// </summary>
	public enum ConflictHandlingMode
	{
		None,
		ForceReUpload
	}
}
