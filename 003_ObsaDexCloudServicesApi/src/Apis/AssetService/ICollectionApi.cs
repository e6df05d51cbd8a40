using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models.AssetService;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	/// <summary>
	/// Lists, creates and deletes asset collections.
	/// </summary>
	public interface ICollectionApi
	{
		Task<List<AssetCollection>> GetAllCollectionsAsync();

		Task CreateCollectionAsync(CreateCollectionRequest createRequest);

		Task DeleteCollectionAsync(string name);
	}
}
