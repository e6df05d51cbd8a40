// Stand-in for the maker's downloadable-resources library: only the members this project calls.
using System;
using ObsaDex.CloudServices.Api.Clients.AssetService;

namespace DynamicResources
{
    public interface IResourceDownloader
    {
        void DownloadResources();
    }

    /// <summary>
    /// Downloads the product's resource texts from the asset service into a repository: the
    /// collection "product-major.minor" holds one text asset per culture, named by the culture
    /// and holding a JSON object of resource id to text.
    /// </summary>
    public class AssetServiceResourceDownloader : IResourceDownloader
    {
        private readonly string _collectionName;
        private readonly IResourceRepository _repository;
        private readonly IAssetClient _assetClient;

        public AssetServiceResourceDownloader( string product, Version version, IResourceRepository repository,
            IAssetClient assetClient )
        {
            _collectionName = product + "-" + version.ToString( 2 );
            _repository = repository;
            _assetClient = assetClient;
        }

        public void DownloadResources()
        {
            var assets = _assetClient.GetAssetsInCollectionAsync( _collectionName ).GetAwaiter().GetResult();
            foreach( var asset in assets )
            {
                if( asset.IsTextContent )
                {
                    _repository.SaveResources( asset.Name, asset.Content );
                }
            }
        }
    }
}
