/*
 * Wraps a storage service's file endpoints under "v1/files/": starting uploads (plain, from a URL
 * or as a copy), sending chunks one at a time or together in one multipart request, completing,
 * processing, reading metadata, changing the owner and deleting. Each method builds a URL relative
 * to baseUri and passes the body and the token provider to shared request extensions. Failures
 * arrive as HttpOperationException and go through HandleHttpOperationException, which maps status
 * codes to typed exceptions. UploadFileChunkMultipleAsync sends its request itself, so it adds the
 * authorization headers and builds the HttpOperationException on its own.
 */
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.Api.SystemWrapper;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Upload {
  public class ObsaDexStorageApi : IObsaDexStorageApi {
    private readonly Uri baseUri;
    private readonly IOauth2AccessTokenProvider accessTokenProvider;
    private HttpClient _httpClient;

    public ObsaDexStorageApi(
      IOauth2AccessTokenProvider oauth2AccessTokenProvider,
      string storageApiBaseUrl,
      HttpClient httpClient) {
      // The trailing slash on "v1/files/" matters: relative ids then resolve beneath it, so "abc"
      // becomes ".../v1/files/abc". Without the slash, "abc" would replace "files". Likewise, a
      // storageApiBaseUrl without a trailing slash loses its last path segment when "v1/files/" is
      // resolved against it.
      baseUri = new Uri(new Uri(storageApiBaseUrl), "v1/files/");
      accessTokenProvider = oauth2AccessTokenProvider;
      _httpClient = httpClient;
    }

    public HttpClient HttpClient {
      get => _httpClient;
      // Only the setter rejects null. Each later call uses whichever client is current at that
      // moment.
      set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
    }

    public async Task<NewResult> NewUploadAsync(NewUploadDetails newUploadDetails) {
      if (newUploadDetails == null) {
        throw new ArgumentNullException("newUploadDetails");
      }

      var baseUrl = baseUri;

      // Both ParentId and SupportingFileType must be non-blank to post to a nested URL. For
      // example, "p1" and "thumb" give ".../v1/files/p1/thumb". If either is blank, the request
      // posts to the base URL.
      if (!String.IsNullOrWhiteSpace(newUploadDetails.ParentId) && !String.IsNullOrWhiteSpace(newUploadDetails.SupportingFileType)) {
        baseUrl = new Uri(baseUri, newUploadDetails.ParentId + "/" + newUploadDetails.SupportingFileType);
      }

      var body = new {
        filename = newUploadDetails.FileName,
        sharedStorageId = newUploadDetails.SharedStorageId
      };

      // ToList runs the iterator, giving either no header or one header from the multiplexing
      // hint.
      var customHeaders = CreateTracingHeaders(newUploadDetails.MultiplexingHint).ToList();

      // The response is disposed once its deserialized Body has been taken.
      using (var response = await HttpClient.ExecuteRequestAsync<NewResult>(baseUrl, HttpMethod.Post, body, accessTokenProvider, customHeaders, default, HandleHttpOperationException).ConfigureAwait(false)) {
        return response.Body;
      }
    }

    public async Task<NewResult> NewUploadFromUrlAsync(NewUploadFromUrlDetails newUploadDetails) {
      var body = new {
        fileUrl = newUploadDetails.FileUrl,
        contentType = newUploadDetails.ContentType,
        fileName = newUploadDetails.FileName
      };

      var customHeaders = CreateTracingHeaders(newUploadDetails.MultiplexingHint).ToList();

      // Posts to the base URL itself, with the source URL, content type and name in the body.
      using (var response = await HttpClient.ExecuteRequestAsync<NewResult>(baseUri, HttpMethod.Post, body, accessTokenProvider, customHeaders, default, HandleHttpOperationException).ConfigureAwait(false)) {
        return response.Body;
      }
    }

    public async Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId) {
      if (string.IsNullOrWhiteSpace(fileId)) {
        throw new ArgumentException(nameof(fileId), "fileId cannot be null or empty!");
      }

      if (string.IsNullOrWhiteSpace(newObsaDexId)) {
        throw new ArgumentException(nameof(newObsaDexId), "newObsaDexId cannot be null or empty!");
      }

      // The file id appears twice: in the path and again in the PUT body.
      var url = new Uri(baseUri, fileId);

      var body = new {
        fileId = fileId,
        newObsaDexId = newObsaDexId
      };

      using (var response = await HttpClient.ExecuteRequestAsync<FileMetadata>(url, HttpMethod.Put, body, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false)) {
        return response.Body;
      }
    }

    public async Task ProcessFileAsync(string id, string type, IDictionary<string, string> values) {
      if (string.IsNullOrWhiteSpace(id)) {
        throw new ArgumentException(nameof(id), "id cannot be null or empty!");
      }

      // The processing type and its key/value settings go to the "{id}/process" sub-resource.
      var url = new Uri(baseUri, id + "/process");

      var body = new { type, values };

      await HttpClient.ExecuteRequestAsync(url, HttpMethod.Post, body, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
    }

    public async Task UploadFileChunkAsync(string id, long chunkIndex, IReadOnlyStreamWrap stream, int sizeInBytes) {
      if (string.IsNullOrWhiteSpace(id)) {
        throw new ArgumentException(nameof(id), "id cannot be null or empty!");
      }

      // The chunk index travels as a query parameter as well as in the part name below.
      var url = new Uri(baseUri, id).AddQueryString("chunkIndex", $"{chunkIndex}");

      var data = new byte[sizeInBytes];
      // The buffer is exactly sizeInBytes long. The stream is read from its current position, so
      // the caller must position it at the chunk start.
      stream.Read(data, 0, sizeInBytes);

      // The part name zero-pads the index to nine digits, so index 42 gives "chunk_000000042" and
      // names sort in index order.
      var body = new List<(string, string, object)>() {
        (string.Format("chunk_{0:D9}", chunkIndex), "chunk", data)
      };

      await HttpClient.ExecuteFileUploadRequestAsync(url, HttpMethod.Put, body, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
    }

    public async Task UploadFileChunkMultipleAsync(string id, IDictionary<ChunkMetadata, IReadOnlyStreamWrap> chunks) {
      if (string.IsNullOrWhiteSpace(id)) {
        throw new ArgumentException(nameof(id), "id cannot be null or empty!");
      }

      var url = new Uri(baseUri, id);

      try {
        using var multipartContent = new MultipartFormDataContent();

        // Parts are added in the dictionary's enumeration order. Each part is named by its chunk
        // index and has the file name "blob".
        foreach (var chunk in chunks) {
          var name = string.Format("chunk_{0:D9}", chunk.Key.Index);
          var sizeInBytes = chunk.Key.SizeInBytes;

          var data = new byte[sizeInBytes];
          chunk.Value.Read(data, 0, sizeInBytes);

          multipartContent.Add(new ByteArrayContent(data), name, "blob");
        }

        using var requestMessage = new HttpRequestMessage(HttpMethod.Put, url) {
          Content = multipartContent
        };

        // Populate the authorization header
        var authorizationHeaders = await accessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false);
        // This request bypasses the shared extension, so the token provider's headers must be
        // copied on here or the call goes unauthenticated.
        authorizationHeaders.PopulateRequestHeaders(requestMessage);

        // Execute the request
        using var response = await HttpClient.SendAsync(requestMessage).ConfigureAwait(false);
        // The body is read before the status check so that an error carries the server's content.
        // A response without content gives an empty string.
        var responseContent = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;

        if (!response.IsSuccessStatusCode) {
          // Building an HttpOperationException with the wrapped request and response lets the
          // catch below apply the same status mapping as the other methods.
          throw new HttpOperationException($"Operation returned an invalid status code '{response.StatusCode}'")
          {
            Request = new HttpRequestMessageWrapper(requestMessage, string.Empty),
            Response = new HttpResponseMessageWrapper(response, responseContent)
          };
        }
      }
      catch (HttpOperationException ex) {
        // For 409 the handler throws MissingChunksException itself; every other status returns an
        // exception that is thrown here.
        throw HandleHttpOperationException(ex);
      }
    }

    public async Task<FileMetadata> GetFileMetadataAsync(string fileId) {
      return await GetFileMetadataInternalAsync(fileId, null).ConfigureAwait(false);
    }

    public async Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime) {
      return await GetFileMetadataInternalAsync(fileId, expiryTime).ConfigureAwait(false);
    }
    
    /// <summary>
    /// Both public overloads funnel here. A null expiryTime omits the query parameter entirely.
    /// </summary>
    private async Task<FileMetadata> GetFileMetadataInternalAsync(string fileId, DateTime? expiryTime) {
      if (string.IsNullOrWhiteSpace(fileId)) {
        throw new ArgumentException(nameof(fileId), "fileId cannot be null or empty!");
      }

      var url = new Uri(baseUri, fileId);

      if (expiryTime.HasValue) {
        // "O" is the round-trip format: ISO 8601 with fractional seconds and, depending on the
        // DateTime's Kind, a "Z" or an offset.
        url = url.AddQueryString("expiryTime", expiryTime.Value.ToString("O"));
      }

      using (var response = await HttpClient.ExecuteRequestAsync<FileMetadata>(url, HttpMethod.Get, body: null, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false)) {
        return response.Body;
      }
    }

    public async Task CompleteAsync(string id, List<ChunkMetadata> expectedChunks, ConflictHandlingMode conflictHandlingMode) {
      if (string.IsNullOrWhiteSpace(id)) {
        throw new ArgumentException(nameof(id), "id cannot be null or empty!");
      }

      // The expected chunk list and the conflict mode go to "{id}/complete". A 409 reply is read
      // as the chunks the server still lacks.
      var url = new Uri(baseUri, id + "/complete");

      var body = new {
        expectedChunks = expectedChunks,
        conflictHandlingMode = conflictHandlingMode
      };

      await HttpClient.ExecuteRequestAsync(url, HttpMethod.Post, body, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
    }

    public async Task<NewResult> CopyFileAsync(CopyFileDetails copyFileDetails) {
      if (string.IsNullOrWhiteSpace(copyFileDetails.ExistingFileId)) {
        throw new ArgumentException($"{nameof(copyFileDetails.ExistingFileId)} must be set.");
      }

      // A copy is requested by posting the existing id to the base URL, the same endpoint
      // NewUploadFromUrlAsync uses.
      var body = new {
        existingFileId = copyFileDetails.ExistingFileId
      };
      var customHeaders = CreateTracingHeaders(copyFileDetails.MultiplexingHint).ToList();

      using var response = await HttpClient.ExecuteRequestAsync<NewResult>(baseUri, HttpMethod.Post, body, accessTokenProvider, customHeaders, default, HandleHttpOperationException).ConfigureAwait(false);
      return response.Body;
    }

    public async Task DeleteFileAsync(string fileId) {
      if (string.IsNullOrWhiteSpace(fileId)) {
        throw new ArgumentException(nameof(fileId), "fileId cannot be null or empty!");
      }

      var url = new Uri(baseUri, fileId);

      await HttpClient.ExecuteRequestAsync(url, HttpMethod.Delete, body: null, accessTokenProvider, errorHandler: HandleHttpOperationException).ConfigureAwait(false);
    }

    /// <summary>
    /// This is a lazy iterator: nothing runs until it is enumerated, and a null hint yields
    /// nothing.
    /// </summary>
    private IEnumerable<(string, string)> CreateTracingHeaders(IMultiplexingHint multiplexingHint) {
      if (multiplexingHint != null) {
        yield return (multiplexingHint.GetName(), multiplexingHint.GetValue());
      }
    }

    private static Exception HandleHttpOperationException(HttpOperationException ex) {
      // Each case reads ex.Response, so the handler expects every HttpOperationException it
      // receives to carry a response.
      switch (ex.Response.StatusCode) {
        case HttpStatusCode.Conflict:
          // On 409 the body must deserialize into MissingChunksResponse. The resulting exception
          // is thrown here rather than returned, carrying the list of missing chunks.
          var missingChunksResponse = SafeJsonConvert.DeserializeObject<MissingChunksResponse>(ex.Response.Content);
          throw new MissingChunksException(ex.Message, ex, missingChunksResponse.MissingChunks);

        case HttpStatusCode.Unauthorized:
          return new UnauthorizedException(ex.Response.Content, ex);

        // 422 (Unprocessable Entity) is matched through a cast of its number.
        case (HttpStatusCode)422:
          return new RequestFormatException(ex.Response.Content, ex);

        case HttpStatusCode.NotFound:
          return new InvalidCloudFileException(ex.Response.Content, ex);

        case HttpStatusCode.Forbidden:
          return new ForbiddenException(ex.Response.Content, ex);

        default:
          // Any status not listed above, including server errors, becomes a general
          // StorageApiException carrying the response body.
          return new StorageApiException(ex.Response.Content, ex);
      }
    }
  }
}
