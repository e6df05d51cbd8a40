using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	/// <summary>
	/// Creates asset and collection APIs that authenticate with the given token provider.
	/// </summary>
	public interface IAssetApiFactory
	{
		IAssetApi CreateAssetApi(IOauth2AccessTokenProvider accessTokenProvider);

		ICollectionApi CreateCollectionApi(IOauth2AccessTokenProvider accessTokenProvider);
	}
}
