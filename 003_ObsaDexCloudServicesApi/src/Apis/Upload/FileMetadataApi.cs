/*
 * Wraps a remote file-metadata service over HTTP. Each method builds a URL under the base address
 * plus "files/" and sends it through ExecuteRequestAsync on the current HttpClient, passing the
 * token provider. HandleRequestError turns failed responses into typed exceptions. Reads return
 * MetadataResponse objects, and writes PUT metadata entries or an XMP id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
  public class FileMetadataApi : IFileMetadataApi
  {
    private readonly IOauth2AccessTokenProvider _oauth2AccessTokenProvider;
    private readonly Uri _metadataApiBaseUrl;
    private HttpClient _httpClient;
    private string _ownerObsaDexId;

    public HttpClient HttpClient
    {
      get => _httpClient;
      // Replacing the client affects every later call, since each method reads _httpClient when it
      // runs.
      set => _httpClient = value ?? throw new ArgumentNullException(nameof(HttpClient));
    }

    public FileMetadataApi(IOauth2AccessTokenProvider oauth2AccessTokenProvider, Uri metadataApiBaseUrl, HttpClient httpClient, string ownerObsaDexId = null)
    {
      _oauth2AccessTokenProvider = oauth2AccessTokenProvider;
      _httpClient = httpClient;
      _metadataApiBaseUrl = new Uri(metadataApiBaseUrl, "files/");
      _ownerObsaDexId = ownerObsaDexId;
    }

    public async Task<MetadataResponse> GetAsync(string id)
    {
      // With the base ".../files/", the id "abc" becomes ".../files/abc"; an id holding slashes,
      // or starting with "/", changes the resolved path.
      var url = new Uri(_metadataApiBaseUrl, id);
      using var response =
        await _httpClient.ExecuteRequestAsync<MetadataResponse>(url, HttpMethod.Get, null, _oauth2AccessTokenProvider,
          null, null, HandleRequestError).ConfigureAwait(false);

      return response.Body;
    }

    public async Task<List<MetadataResponse>> GetAsync(IEnumerable<string> ids)
    {
      var url = new Uri(_metadataApiBaseUrl, "search");
      // All ids go as one pipe-joined string, so {"a","b"} becomes "a|b" and an empty sequence
      // sends an empty string.
      var batchRequest = new BatchRequest<string>(string.Join("|", ids));
      using var response = await _httpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(url, HttpMethod.Post, batchRequest, _oauth2AccessTokenProvider,
          null, null, HandleRequestError).ConfigureAwait(false);

      // Items whose status is not Ok are dropped without an error, so the list can be shorter than
      // the ids and follows the response order.
      return response.Body.Where(r => r.StatusCode == BatchItemResultStatusEnum.Ok).Select(r => r.Result).ToList();
    }

    public async Task SetAsync(string id, MetadataEntry metadata)
    {
      await SetAsync(id, new List<MetadataEntry> { metadata }).ConfigureAwait(false);
    }

    public async Task SetAsync(string id, IEnumerable<MetadataEntry> metadata)
    {
      if (_oauth2AccessTokenProvider == null)
      {
        throw new InvalidOperationException("IOauth2AccessTokenProvider is required to call SetAsync.");
      }

      var url = new Uri(_metadataApiBaseUrl, $"{id}/metadata");

      await _httpClient.ExecuteRequestAsync(url, HttpMethod.Put, metadata, _oauth2AccessTokenProvider, null, null, HandleRequestError).ConfigureAwait(false);
    }

    public async Task UpdateFromXmpAsync(string id, string xmpId)
    {
      var url = new Uri(_metadataApiBaseUrl, $"{id}/xmpMetadata");
      var idRequest = new IdRequest<string>(xmpId);
      // The typed response body is not used; callers see only completion or a mapped exception.
      await _httpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(url, HttpMethod.Put, idRequest, _oauth2AccessTokenProvider, null, null, HandleRequestError).ConfigureAwait(false);
    }

    private static Exception HandleRequestError(HttpOperationException ex)
    {
      // Each mapped exception takes the response body as its message and the original exception as
      // inner; any status not listed, such as 500, becomes FileMetadataApiException.
      switch (ex.Response.StatusCode)
      {
        case System.Net.HttpStatusCode.Unauthorized:
          return new UnauthorizedException(ex.Response.Content, ex);
        case (System.Net.HttpStatusCode)422:
          return new RequestFormatException(ex.Response.Content, ex);
        case System.Net.HttpStatusCode.NotFound:
          return new IdNotFoundException(ex.Response.Content, ex);
        case System.Net.HttpStatusCode.Forbidden:
          return new ForbiddenException(ex.Response.Content, ex);
        default:
          return new FileMetadataApiException(ex.Response.Content, ex);
      }
    }
  }
}
