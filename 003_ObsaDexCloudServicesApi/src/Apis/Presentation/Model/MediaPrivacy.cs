namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
	/// <summary>
	/// Who may view a media item. Sent by name.
	/// </summary>
	public enum MediaPrivacy
	{
		Private,
		Public
	}
}
