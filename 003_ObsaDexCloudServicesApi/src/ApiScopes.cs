/*
 * Holds ten named scope strings as static readonly fields for other code to read when it needs a
 * scope value; the class has no methods and keeps no other state.
 */
namespace ObsaDex.CloudServices.Api
{
	public static class ApiScopes
	{
		/// <summary>
		/// Because these are static readonly and not const, they cannot be used as attribute
		/// arguments or switch case labels.
		/// </summary>
		public static readonly string TscProfileTrustedScope = "<TscProfileTrustedScope>";
		public static readonly string AssetsModify = "<AssetsModify>";
		public static readonly string CollectionsModify = "<CollectionsModify>";
		public static readonly string GetStorageUserScope = "<GetStorageUserScope>";
		public static readonly string GetSharedStorageScope = "<GetSharedStorageScope>";
		public static readonly string TscEmbedTrustedReadScope = "<TscEmbedTrustedReadScope>";
		public static readonly string TscEmbedTrustedWriteScope = "<TscEmbedTrustedWriteScope>";
		public static readonly string TscStorageTrustedReadScope = "<TscStorageTrustedReadScope>";
		public static readonly string TscStorageTrustedWriteScope = "<TscStorageTrustedWriteScope>";
		public static readonly string SurveyReadScope = "<SurveyReadScope>";
	}
}
