using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models.AssetService;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	/// <summary>
	/// Reads, creates and deletes assets inside asset collections.
	/// </summary>
	public interface IAssetApi
	{
		Task<Asset> GetAssetAsync(string collectionName, string assetKey);

		Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter = null);

		Task<Asset> CreateAssetAsync(CreateAssetRequest createRequest);

		Task DeleteAssetAsync(string collectionName, string assetKey);
	}
}
