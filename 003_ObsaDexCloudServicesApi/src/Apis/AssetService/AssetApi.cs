/*
 * Wraps the asset endpoints of a REST service as typed async calls to fetch one asset, list a
 * collection's assets with an optional filter, create an asset and delete one. Each method checks
 * its arguments with ArgumentException before any request is built. It then resolves a path under
 * the CollectionAssets/v1/ root fixed in the constructor and sends it through the shared
 * HttpClient extension with the injected token provider. Every call passes the same private
 * converter, which turns HTTP failures into service-specific exceptions chosen by status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    public class AssetApi : IAssetApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly Uri _assetApiUri;
        private readonly HttpClient _httpClient;

        public AssetApi(
            IOauth2AccessTokenProvider accessTokenProvider,
            ApiConfig config,
            HttpClient httpClient
            )
        {
            _accessTokenProvider = accessTokenProvider;
            // The trailing slash keeps v1/ as a directory, so relative paths append to it; without
            // it, "Assets" would replace "v1". BaseUrl needs a trailing slash too: a base ending
            // "/api/" gives ".../api/CollectionAssets/v1/", while one ending "/api" drops "api".
            _assetApiUri = new Uri(new Uri(config.BaseUrl), "CollectionAssets/v1/");
            _httpClient = httpClient;
        }

        public async Task<Asset> GetAssetAsync(string collectionName, string assetKey)
        {
            if (string.IsNullOrWhiteSpace(collectionName))
            {
                throw new ArgumentException("collectionName", nameof(collectionName));
            }

            if (string.IsNullOrWhiteSpace(assetKey))
            {
                throw new ArgumentException("assetKey", nameof(assetKey));
            }

            // The parts are joined exactly as given, so collection "c1" and key "k1" resolve to
            // ".../CollectionAssets/v1/Assets/c1/k1".
            var uri = new Uri(_assetApiUri, "Assets/" + collectionName + "/" + assetKey);

            // There is no request body. The lambda lets status-code failures reach callers as the
            // exceptions picked by ConvertOperationExceptionToServiceSpecificException. Body is
            // read inside the using block, before the response is disposed.
            using (var response = await _httpClient.ExecuteRequestAsync<Asset>(uri,
                HttpMethod.Get, null, _accessTokenProvider, null, null, exception => ConvertOperationExceptionToServiceSpecificException(exception)).ConfigureAwait(false))
            {
                return response.Body;
            }
        }

        public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter = null)
        {
            if (string.IsNullOrWhiteSpace(collectionName))
            {
                throw new ArgumentException("CollectionName not specified", nameof(collectionName));
            }

            var path = "Assets/" + collectionName;
            // A blank filter is ignored. Otherwise it is appended as the raw query value: filter
            // "x" on collection "c1" gives "Assets/c1?filter=x".
            if (!string.IsNullOrWhiteSpace(filter))
            {
                path += "?filter=" + filter;
            }

            var uri = new Uri(_assetApiUri, path);
            using (var response = await _httpClient.ExecuteRequestAsync<List<Asset>>(uri,
                HttpMethod.Get, null, _accessTokenProvider, null, null, exception => ConvertOperationExceptionToServiceSpecificException(exception)).ConfigureAwait(false))
            {
                return response.Body;
            }
        }

        public async Task<Asset> CreateAssetAsync(CreateAssetRequest createRequest)
        {
            if (string.IsNullOrWhiteSpace(createRequest.CollectionName))
            {
                throw new ArgumentException("Collection name must not be empty");
            }

            // Any uppercase character fails, so "photos" passes and "Photos" is rejected. Digits
            // and symbols are not checked.
            if (createRequest.CollectionName.ToCharArray().Any(char.IsUpper))
            {
                throw new ArgumentException("Collection name must be all lowercase");
            }

            if (string.IsNullOrWhiteSpace(createRequest.Name))
            {
                throw new ArgumentException("Name must be specified as it is the unique key");
            }

            if (string.IsNullOrWhiteSpace(createRequest.Content))
            {
                throw new ArgumentException("Content must be specified for an Asset");
            }

            // Unlike get and delete, the collection and name travel in the POSTed request body
            // rather than in the path.
            var uri = new Uri(_assetApiUri, "Assets");
            using (var response = await _httpClient.ExecuteRequestAsync<Asset>(uri,
                HttpMethod.Post, createRequest, _accessTokenProvider, null, null, exception => ConvertOperationExceptionToServiceSpecificException(exception)).ConfigureAwait(false))
            {
                return response.Body;
            }
        }

        public async Task DeleteAssetAsync(string collectionName, string assetKey)
        {
            if (string.IsNullOrWhiteSpace(collectionName))
            {
                throw new ArgumentException("Collection must be specified", nameof(collectionName));
            }

            if (string.IsNullOrWhiteSpace(assetKey))
            {
                throw new ArgumentException("Asset key must be specified", nameof(assetKey));
            }

            var uri = new Uri(_assetApiUri, "Assets/" + collectionName + "/" + assetKey);

            // This overload takes no type argument, so nothing from the response is returned to
            // the caller.
            await _httpClient.ExecuteRequestAsync(uri,
                HttpMethod.Delete, null, _accessTokenProvider, null, null, exception => ConvertOperationExceptionToServiceSpecificException(exception)).ConfigureAwait(false);
        }

        /// <summary>
        /// Maps 401 to UnauthorizedException, 404 to ResourceDoesNotExistException, 409 to
        /// ResourceAlreadyExistsException and any other status to
        /// UnexpectedServerResponseException. Each is built from the response content and wraps the
        /// original exception.
        /// </summary>
        private static Exception ConvertOperationExceptionToServiceSpecificException(Microsoft.Rest.HttpOperationException exception)
        {
            switch (exception.Response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return new UnauthorizedException(exception.Response.Content, exception);
                case HttpStatusCode.NotFound:
                    return new ResourceDoesNotExistException(exception.Response.Content, exception);
                case HttpStatusCode.Conflict:
                    return new ResourceAlreadyExistsException(exception.Response.Content, exception);
                default:
                    return new UnexpectedServerResponseException(exception.Response.Content, exception);
            }
        }
    }
}
