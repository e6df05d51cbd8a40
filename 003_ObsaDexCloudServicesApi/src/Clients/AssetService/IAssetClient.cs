/*
 * Declares the asset operations: collections are listed, created and deleted by name, and assets
 * are read by key, listed with or without a filter, created with a date window and content, and
 * deleted, each inside a named collection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.AssetService;
using ObsaDex.CloudServices.Api.Models.AssetService;

namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	/// <summary>
	/// Works with asset collections and the assets in them.
	/// </summary>
	public interface IAssetClient
	{
		/// <summary>
		/// Settable, so the source of asset APIs can be swapped after construction.
		/// </summary>
		IAssetApiFactory ApiFactory { get; set; }

		Task<List<AssetCollection>> GetAllCollectionsAsync();

		Task CreateCollectionAsync(string name, string title, string description);

		Task DeleteCollectionAsync(string name);

		Task<Asset> GetAssetAsync(string collectionName, string assetKey);

		Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName);

		Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter);

		Task<Asset> CreateAssetAsync(string collectionName, string assetName, DateTime startDate, DateTime endDate, string content);

		Task DeleteAssetAsync(string collectionName, string assetKey);
	}
}
