/*
 * Calls the presentation service's folder endpoints to create a folder or fetch an owner's root
 * folder. Both methods build a URI under the shared folders base and send it through
 * ExecuteRequestAsync with the injected token provider. They return the deserialized FolderDto
 * body. Each method passes a local handler that turns an HttpOperationException's status code into
 * a typed exception.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;


namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
	public class FolderApi : IFolderApi
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly HttpClient _httpClient;
		private readonly Uri _baseUri;

		public FolderApi(
			IOauth2AccessTokenProvider accessTokenProvider,
			ApiConfig config,
			HttpClient httpClient)
		{
			_accessTokenProvider = accessTokenProvider;
			_httpClient = httpClient;
			_baseUri = new Uri(new Uri(config.BaseUrl), "v1/folders/");
		}

		public async Task<FolderDto> CreateFolderAsync(string obsaDexId, string name, string parentFolderHash = null)
		{
			var request = new CreateFolderRequest { ObsaDexId = obsaDexId, Name = name };
			// The parent hash becomes the last path segment, so a hash "abc" posts to
			// ".../v1/folders/abc".
			var baseRequestUri = new Uri(_baseUri, parentFolderHash);

			// 401 and 403 become UnauthorizedUserException, 400 and 404 become
			// EntityNotFoundException, and any other status becomes PresentApiException. Each one
			// carries the status and response content and keeps the original exception as inner.
			static Exception HandleHttpOperationException(HttpOperationException ex) => ex.Response.StatusCode switch
			{
				HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden => new UnauthorizedUserException($"{ex.Response.StatusCode}: {ex.Response.Content}", ex),
				HttpStatusCode.BadRequest or HttpStatusCode.NotFound => new EntityNotFoundException($"{ex.Response.StatusCode}: {ex.Response.Content}", ex),
				_ => new PresentApiException($"Present API threw {ex.Response.StatusCode}: {ex.Response.Content}", ex)
			};
			using var result = await _httpClient.ExecuteRequestAsync<FolderDto>(
				baseRequestUri, HttpMethod.Post, request, _accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
			return result.Body;
		}
		public async Task<FolderDto> GetRootFolderAsync(string obsaDexId)
		{
			// The root folder is asked of the folders base itself, by owner.
			var requestUri = _baseUri
				.AddQueryString("obsaDexId", obsaDexId);

			// Maps status codes the same way as the handler in CreateFolderAsync.
			static Exception HandleHttpOperationException(HttpOperationException ex) => ex.Response.StatusCode switch
			{
				HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden => new UnauthorizedUserException($"{ex.Response.StatusCode}: {ex.Response.Content}", ex),
				HttpStatusCode.BadRequest or HttpStatusCode.NotFound => new EntityNotFoundException($"{ex.Response.StatusCode}: {ex.Response.Content}", ex),
				_ => new PresentApiException($"Present API threw {ex.Response.StatusCode}: {ex.Response.Content}", ex)
			};
			using var result = await _httpClient.ExecuteRequestAsync<FolderDto>(
				requestUri, HttpMethod.Get, null, _accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
			return result.Body;
		}
	}
}
