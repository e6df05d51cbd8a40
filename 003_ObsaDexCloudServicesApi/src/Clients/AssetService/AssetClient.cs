/*
 * Wraps the asset service's collection and asset operations behind one client. The constructor
 * stores the config and shared HttpClient and, when needsAuth is true, builds a client-credentials
 * token provider from the config. Each public method first checks authentication, then lazily
 * creates the collection and asset APIs through ApiFactory, then forwards its arguments.
 * ApiFactory is built on first use from the config's base URL unless one was assigned earlier, so
 * a custom factory must be set before the first operation.
 */
namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	using OAuthAccessTokenProvider;

	using System;
	using System.Collections.Generic;
	using System.Net.Http;
	using System.Threading.Tasks;

	using Apis;
	using Apis.AssetService;
	using Models.AssetService;

	using DateTime = System.DateTime;
	using Task = System.Threading.Tasks.Task;

	/// <summary>
	/// Calls go through lazily built collection and asset APIs. A client constructed with needsAuth
	/// true sends them with its token provider; one with needsAuth false sends them anonymously.
	/// </summary>
	public class AssetClient : IAssetClient
	{
		private readonly AssetConfig _config;
		private readonly HttpClient _httpClient;
		private readonly bool _needsAuth;

		/// <summary>
		/// Stays null when needsAuth is false, and is then handed as null to the factory when the
		/// APIs are created.
		/// </summary>
		private IOauth2AccessTokenProvider _accessTokenProvider;
		/// <summary>
		/// Created on the first operation by verifyApis and reused by every later call.
		/// </summary>
		private ICollectionApi _collectionApi;
		private IAssetApi _assetApi;
		private IAssetApiFactory _apiFactory;
		/// <summary>
		/// The getter fills the field on first read, so after any operation has run the setter
		/// always throws.
		/// </summary>
		public IAssetApiFactory ApiFactory
		{
			get {
				if(_apiFactory == null) {
					// Shares the HttpClient given to the constructor, so requests from the token
					// provider and the APIs go through the same instance.
					_apiFactory = new AssetApiFactory(createApiConfig(), _httpClient);
				}

				return _apiFactory;
			}

			set {
				if(value == null) {
					throw new ArgumentNullException(nameof(ApiFactory));
				}

				// Replacing a factory that is already in use would leave the cached APIs built
				// from the old one, so only the first assignment is accepted.
				if(_apiFactory != null) {
					throw new InvalidOperationException();
				}

				_apiFactory = value;
			}
		}

		private ApiConfig createApiConfig()
		{
			return new ApiConfig(_config.BaseAssetUrl);
		}

		/// <summary>
		/// needsAuth defaults to true, so the token provider is built unless the caller opts out.
		/// </summary>
		public AssetClient(AssetConfig config, HttpClient httpClient, bool needsAuth = true)
		{
			_config = config;
			_httpClient = httpClient;
			_needsAuth = needsAuth;
			// With needsAuth false no token provider is made, so the APIs send anonymous requests.
			if(needsAuth) {
				initializeAuthentication();
			}
		}

		public async Task<List<AssetCollection>> GetAllCollectionsAsync()
		{
			// The check runs before verifyApis, so no API is created for a client that fails it.
			verifyAuthentication();
			verifyApis();

			var result = await _collectionApi.GetAllCollectionsAsync().ConfigureAwait(false);
			return result;
		}

		public async Task CreateCollectionAsync(string name, string title, string description)
		{
			verifyAuthentication();
			verifyApis();

			var createCollectionRequest = new CreateCollectionRequest {
				Name = name,
				Title = title,
				Description = description
			};

			await _collectionApi.CreateCollectionAsync(createCollectionRequest).ConfigureAwait(false);
		}

		public async Task DeleteCollectionAsync(string name)
		{
			verifyAuthentication();
			verifyApis();

			await _collectionApi.DeleteCollectionAsync(name).ConfigureAwait(false);
		}

		public async Task<Asset> GetAssetAsync(string collectionName, string assetKey)
		{
			verifyAuthentication();
			verifyApis();

			var res = await _assetApi.GetAssetAsync(collectionName, assetKey).ConfigureAwait(false);
			return res;
		}

		public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName)
		{
			verifyAuthentication();
			verifyApis();

			// Passing a null filter makes this overload behave like the filtered one with no
			// filter.
			List<Asset> assets = await _assetApi.GetAssetsInCollectionAsync(collectionName, null).ConfigureAwait(false);
			return assets;
		}

		public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter)
		{
			verifyAuthentication();
			verifyApis();

			var res = await _assetApi.GetAssetsInCollectionAsync(collectionName, filter).ConfigureAwait(false);
			return res;
		}

		public async Task<Asset> CreateAssetAsync(string collectionName, string assetName, DateTime startDate, DateTime endDate, string content)
		{
			verifyAuthentication();
			verifyApis();

			var request = new CreateAssetRequest {
				CollectionName = collectionName,
				Name = assetName,
				IsTextContent = true,
				StartDate = startDate,
				EndDate = endDate,
				Content = content,
			};
			var created = await _assetApi.CreateAssetAsync(request).ConfigureAwait(false);
			return created;
		}

		public async Task DeleteAssetAsync(string collectionName, string assetKey)
		{
			verifyAuthentication();
			verifyApis();

			await _assetApi.DeleteAssetAsync(collectionName, assetKey).ConfigureAwait(false);
		}

		private void initializeAuthentication()
		{
			var accessTokenRequestConfig = createAccessTokenRequestConfig();
			_accessTokenProvider = new ClientCredentialAccessTokenProvider(accessTokenRequestConfig, _httpClient);
		}

		private void verifyApis()
		{
			if(_collectionApi == null) {
				// Both APIs receive the same provider, whether that is a real provider or null.
				_collectionApi = ApiFactory.CreateCollectionApi(_accessTokenProvider);
			}
			if(_assetApi == null) {
				_assetApi = ApiFactory.CreateAssetApi(_accessTokenProvider);
			}
		}

		private AccessTokenRequestConfig createAccessTokenRequestConfig()
		{
			// The single configured scope is wrapped in a one-element array for the token request.
			var accessTokenConfig = new AccessTokenRequestConfig(_config.ClientId, _config.ClientSecret, _config.StsUrl, _config.RedirectUri, new[] { _config.Scope });
			return accessTokenConfig;
		}

		private void verifyAuthentication()
		{
			// Throws only when authentication was requested and no provider exists; with needsAuth
			// false this check always passes.
			if(_needsAuth && _accessTokenProvider == null) {
				throw new AssetClientException("Not authenticated");
			}
		}
	}
}
