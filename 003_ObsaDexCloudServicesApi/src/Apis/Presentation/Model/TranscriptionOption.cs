namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
	/// <summary>
	/// Whether a media item gets a transcript. Sent by name.
	/// </summary>
	public enum TranscriptionOption
	{
		None,
		Automatic
	}
}
