namespace ObsaDex.CloudServices.Api.Apis.Profile
{
	/// <summary>
	/// Whether a profile item holds one string or an array of strings.
	/// </summary>
	public enum ProfileItemType
	{
		String,
		Array
	}
}
