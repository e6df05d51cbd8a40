using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
	/// <summary>
	/// Creates storage clients that authenticate with the given token provider.
	/// </summary>
	public interface IStorageClientFactory
	{
		IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider, StorageClientConfig storageClientConfig);

		IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider);
	}
}
