/*
 * Names the string codes for file creation failures as read-only static fields.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public static class CreateFileErrorCodes
	{
		public static readonly string CreateFileUnauthorized = "305";
		public static readonly string SharedStorageIdNotFound = "206";
		public static readonly string StorageLimitExceeded = "259";
	}
}
