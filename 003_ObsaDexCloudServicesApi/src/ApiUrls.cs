/*
 * Holds three base URL strings as static readonly fields; nothing here builds or checks them.
 */
namespace ObsaDex.CloudServices.Api
{
	public static class ApiUrls
	{
		public static readonly string StorageBaseUrl = "<StorageBaseUrl>";
		public static readonly string PresentationBaseUrl = "<PresentationBaseUrl>";
		public static readonly string AssetBaseUrl = "<AssetBaseUrl>";
	}
}
