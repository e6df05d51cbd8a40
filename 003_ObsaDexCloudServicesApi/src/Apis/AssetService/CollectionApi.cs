/*
 * Calls a remote collections endpoint under the configured base URL to list, create and delete
 * collections. Each method sends its request through the ExecuteRequestAsync extension on the
 * shared HttpClient and passes the token provider along with it. Any HttpOperationException is
 * turned into a typed exception chosen by status code. Create and delete check their arguments
 * before any request is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

using Microsoft.Rest;

using Newtonsoft.Json;

using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	public class CollectionApi : ICollectionApi
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		/// <summary>
		/// Fixed at construction; each method builds its target address from this value.
		/// </summary>
		private readonly Uri _collectionRootEndpoint;
		private readonly HttpClient _client;

		public CollectionApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config,
			HttpClient httpClient)
		{
			_accessTokenProvider = accessTokenProvider;
			_collectionRootEndpoint = new Uri(new Uri(config.BaseUrl), "asset/collections");
			_client = httpClient;
		}

		public async Task<List<AssetCollection>> GetAllCollectionsAsync()
		{
			var collectionUri = _collectionRootEndpoint;

			try
			{
				// The response is disposed when the block exits, after its deserialized body has
				// been taken.
				using (var response = await _client.ExecuteRequestAsync<List<AssetCollection>>(
					collectionUri, HttpMethod.Get, null, _accessTokenProvider)
					.ConfigureAwait(false))
				{
					return response.Body;
				}
			}
			catch (HttpOperationException ex)
			{
				// Only 404 gets its own exception here; 401 falls into the general case, unlike in
				// create and delete.
				if (ex.Response.StatusCode == HttpStatusCode.NotFound)
				{
					throw new ResourceDoesNotExistException(ex.Response.Content, ex);
				}
				throw new UnexpectedServerResponseException(ex.Response.Content, ex);
			}
		}

		public async Task CreateCollectionAsync(CreateCollectionRequest createRequest)
		{
			// Checks run in order, so the first failing field decides the message; a null Name is
			// caught here before ToCharArray is reached.
			if (string.IsNullOrWhiteSpace(createRequest.Name))
			{
				throw new ArgumentException("Name is required to create a collection");
			}
			// Each character is tested with char.IsUpper, so "Team" fails at 'T'.
			if (createRequest.Name.ToCharArray().Any(char.IsUpper))
			{
				throw new ArgumentException("Name must be lowercase without spaces");
			}
			if (string.IsNullOrWhiteSpace(createRequest.Title))
			{
				throw new ArgumentException("Title is required to create a collection");
			}
			if (string.IsNullOrWhiteSpace(createRequest.Description))
			{
				throw new ArgumentException("Description is required to create a collection");
			}

			var collectionUri = _collectionRootEndpoint;
			try
			{
				// Success means only that no exception was thrown; no result is read.
				await _client.ExecuteRequestAsync(
					collectionUri, HttpMethod.Post, createRequest, _accessTokenProvider)
					.ConfigureAwait(false);
			}
			catch (HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case HttpStatusCode.Conflict:
						// The message for 409 uses the requested name instead of the server's
						// content.
						throw new ResourceAlreadyExistsException(
							"Collection already exists with name: " + createRequest.Name, ex);
					default:
						throw new UnexpectedServerResponseException(ex.Response.Content, ex);
				}
			}
		}

		public async Task DeleteCollectionAsync(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentException("Name is required to delete a collection", nameof(name));
			}

			// The name is appended after a slash by concatenation: "docs" gives
			// ".../asset/collections/docs".
			var collectionUri = new Uri(_collectionRootEndpoint + "/" + name);

			try
			{
				await _client.ExecuteRequestAsync(
					collectionUri, HttpMethod.Delete, null, _accessTokenProvider)
					.ConfigureAwait(false);
			}
			catch (HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case HttpStatusCode.NotFound:
						throw new ResourceDoesNotExistException(ex.Response.Content, ex);
					default:
						throw new UnexpectedServerResponseException(ex.Response.Content, ex);
				}
			}
		}
	}
}
