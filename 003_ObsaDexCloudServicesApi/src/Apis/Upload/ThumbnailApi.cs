using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using System.Net;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{

	/// <summary>
	/// Implementation of <see cref="IThumbnailApi"/>.
	/// </summary>
	public class ThumbnailApi : IThumbnailApi
	{
		private readonly FileMetadataApi fileMetadataApi;
		private readonly Uri thumbnailApiBaseUrl;
		private readonly IOauth2AccessTokenProvider oauth2AccessTokenProvider;
		private HttpClient httpClient;

		/// <summary>
		/// Http client to use when communicating.
		/// </summary>
		public HttpClient HttpClient
		{
			get => httpClient;
			// Null is rejected here, but the constructor stores its argument without this check.
			set => httpClient = value ?? throw new ArgumentNullException(nameof(HttpClient));
		}

		/// <summary>
		/// Constructs a new ThumbnailApi.
		/// </summary>
		/// <param name="thumbnailApiBaseUrl"><see cref="Uri"/> to the thumbnail api url.</param>
		/// <param name="metadataApiBaseUrl"><see cref="Uri"/> to the metadata api url.</param>
		/// <param name="oauth2AccessTokenProvider"><see cref="IOauth2AccessTokenProvider"/> to get an access token.</param>
		/// <param name="httpClient"><see cref="HttpClient"/> to use when communicating.</param>
		public ThumbnailApi(Uri thumbnailApiBaseUrl, Uri metadataApiBaseUrl, IOauth2AccessTokenProvider oauth2AccessTokenProvider, HttpClient httpClient)
		{
			// The leading '/' makes the path absolute, so any path already on the base URL is
			// replaced rather than extended.
			this.thumbnailApiBaseUrl = new Uri(thumbnailApiBaseUrl, "/v1/thumbnails");
			this.oauth2AccessTokenProvider = oauth2AccessTokenProvider;
			this.httpClient = httpClient;
			// The metadata client shares the token provider and the HttpClient passed in here. A
			// later assignment to HttpClient does not reach it.
			fileMetadataApi = new FileMetadataApi(this.oauth2AccessTokenProvider, metadataApiBaseUrl, this.httpClient, null);
		}

		/// <summary>
		/// Create a thumbnail image at one resolution. 
		/// </summary>
		/// <param name="fileId">file that we want the thumbnail from. </param>
		/// <param name="thumbnailRequestInfo">ThumbnailRequestInfo object </param>
		/// <returns><see cref="IThumbnail"/> with the thumbnail. </returns>
		/// <exception cref="RequestFormatException"><paramref name="fileId"/> is null or differ from <see cref="IThumbnail.FileId"/> or <see cref="IThumbnail.Owner"/> is null.</exception>
		/// <exception cref="UnauthorizedException">The provided access token provider failed to get an access token.</exception>
		/// <exception cref="IdNotFoundException"><paramref name="fileId"/> does not exist.</exception>
		/// <exception cref="ForbiddenException">The access token provider is not allowed to view this resource.</exception>
		/// <exception cref="ThumbnailApiException">A server error occured. </exception>
		public async Task<IThumbnail> CreateThumbnailAsync(string fileId, ThumbnailRequestInfo thumbnailRequestInfo)
		{
			var newRequest = new List<ThumbnailRequestInfo>
			{
				thumbnailRequestInfo
			};

			var thumbnail =
				await CreateThumbnailsAsync(fileId, newRequest).ConfigureAwait(false);
			// Single() throws if the batch yields anything other than exactly one thumbnail. One
			// request always yields one result here, because results are projected from the
			// requests one-to-one.
			return thumbnail.Single();
		}

		/// <summary>
		/// Create a collection of thumbnails in the chosen resolution. 
		/// This function lets the user chose from a pre-determined list of thumbnail resolutions. </summary>
		/// <param name="fileId">file that we want the thumbnail from.</param>
		/// <param name="thumbnailRequests">List of desired thumbnail resolutions.</param>
		/// <returns> List of <see cref="IThumbnail"/>.</returns>
		/// <exception cref="RequestFormatException"><paramref name="fileId"/> is null or differ from <see cref="IThumbnail.FileId"/> or <see cref="IThumbnail.Owner"/> is null.</exception>
		/// <exception cref="UnauthorizedException">The provided access token provider failed to get an access token.</exception>
		/// <exception cref="IdNotFoundException"><paramref name="fileId"/> does not exist.</exception>
		/// <exception cref="ForbiddenException">The access token provider is not allowed to view this resource.</exception>
		/// <exception cref="ThumbnailApiException">A server error occured. </exception>
		public async Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(string fileId, IEnumerable<ThumbnailRequestInfo> thumbnailRequests)
		{
			// This avoids enumerating a lazy sequence twice. A null sequence throws
			// ArgumentNullException from ToList before any request is made.
			var thumbnailRequest = thumbnailRequests as IList<ThumbnailRequestInfo> ?? thumbnailRequests.ToList();
			var thumbnails = await CreateThumbnailsAsync(new ThumbnailRequest(fileId, thumbnailRequest.ToList())).ConfigureAwait(false);
			return thumbnails;
		}

		/// <summary>
		/// Create a collection of thumbnails in the chosen resolution. 
		/// This function lets the user chose from a pre-determined list of thumbnail resolutions. </summary>
		/// <param name="thumbnailRequest">Request containing file id and thumbnails to be created.</param>
		/// <returns>  List of <see cref="IThumbnail"/>. </returns>
		/// <exception cref="RequestFormatException">The file id of <paramref name="thumbnailRequest"/> is null or differ from <see cref="IThumbnail.FileId"/> or <see cref="IThumbnail.Owner"/> is null.</exception>
		/// <exception cref="UnauthorizedException">The provided access token provider failed to get an access token.</exception>
		/// <exception cref="IdNotFoundException">The file id of <paramref name="thumbnailRequest"/> does not exist.</exception>
		/// <exception cref="ForbiddenException">The access token provider is not allowed to view this resource.</exception>
		/// <exception cref="ThumbnailApiException">A internal server error occurred.</exception>
		public async Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(ThumbnailRequest thumbnailRequest)
		{
			try
			{
				// The response is disposed straight away. Only the exception path inspects it,
				// through HttpOperationException.
				using (await HttpClient.ExecuteRequestAsync(thumbnailApiBaseUrl, HttpMethod.Post, thumbnailRequest,
					oauth2AccessTokenProvider).ConfigureAwait(false))
				{
					// The URLs are built only after the POST succeeds, and only from the requested
					// folder and file names, not from the response body. Each thumbnail makes its
					// own metadata call, and all of them run concurrently. A metadata failure here
					// is not converted by the catch below unless it is an HttpOperationException.
					var thumbnails =
						await Task.WhenAll(thumbnailRequest.Thumbnails.Select(
							t => GetThumbnailAsync(thumbnailRequest.FileId, t.Folder, t.FileName))).ConfigureAwait(false);
					return thumbnails;
				}
			}
			catch (HttpOperationException exception)
			{
				// The status code is mapped to the documented exception types, and the server
				// content is kept as the message. Any other status loses the inner exception and
				// keeps only the file id.
				switch (exception.Response.StatusCode)
				{
				case HttpStatusCode.Unauthorized:
					throw new UnauthorizedException(exception.Response.Content, exception);

				// HttpStatusCode has no named member for 422, so the numeric value is cast.
				case (HttpStatusCode)422: // Unprocessable Entity
					throw new RequestFormatException(exception.Response.Content, exception);

				case HttpStatusCode.NotFound:
					throw new IdNotFoundException(exception.Response.Content, exception);

				case HttpStatusCode.Forbidden:
					throw new ForbiddenException(exception.Response.Content, exception);

				default:
					throw new ThumbnailApiException(
						"An error occurred while attempting to create thumbnail in thumbnailapi for fileId: " +
						thumbnailRequest.FileId);
				}
			}
		}

		/// <summary>
		/// Get the thumbnail associated with those params. If the thumbnail does not exist, we do not 
		/// handle that logic here, throws an exception. 
		/// </summary>
		/// <param name="fileId">file for which we want the thumbnail.</param>
		/// <param name="folder">folder where thumbnail is located.</param>
		/// <param name="fileName">name of the file.</param>
		/// <returns><see cref="IThumbnail"/> with the thumbnail.</returns>
		/// <exception cref="RequestFormatException"><paramref name="fileId"/> is null or differ from <see cref="IThumbnail.FileId"/> or <see cref="IThumbnail.Owner"/> is null.</exception>
		/// <exception cref="UnauthorizedException">The provided access token provider failed to get an access token.</exception>
		/// <exception cref="IdNotFoundException"><paramref name="fileId" /> does not exist.</exception>
		/// <exception cref="ForbiddenException">The access token provider is not allowed to view this resource.</exception>
		/// <exception cref="ThumbnailApiException">A internal server error occurred.</exception>
		public async Task<IThumbnail> GetThumbnailAsync(string fileId, string folder, string fileName)
		{
			// The URL is derived from the file's metadata, not checked for existence. A thumbnail
			// that was never generated still gets a URL.
			var thumbnailUrl = await GetThumbnailUrlAsync(fileId, folder, fileName).ConfigureAwait(false);

			return new Thumbnail(thumbnailUrl.AbsoluteUri)
			{
				FileId = fileId,
				Folder = folder,
				FileName = fileName
			};
		}

		private async Task<Uri> GetThumbnailUrlAsync(string fileId, string folder, string fileName)
		{
			var mediaBaseUrl = await GetMediaBaseContainerUriAsync(fileId).ConfigureAwait(false);
            // An empty or whitespace-only folder would produce "/t.png". That would resolve to the
            // host root, so the bare file name is used instead.
            if (!string.IsNullOrWhiteSpace(folder))
            {
                // Relative resolution against the base keeps everything up to the final '/'. With
                // base ".../abc/", folder "small" and file "t.png", the result is
                // ".../abc/small/t.png".
                return new Uri(new Uri(mediaBaseUrl), $"{folder}/{fileName}");
            }
            return new Uri(new Uri(mediaBaseUrl), fileName);
        }

		/// <summary>
		/// Returns the content location of the file minus its last segment. This is the folder the
		/// thumbnail paths are resolved against.
		/// </summary>
		private async Task<string> GetMediaBaseContainerUriAsync(string fileId)
		{
			var metaResponse = await fileMetadataApi.GetAsync(fileId).ConfigureAwait(false);
			// Strips the last path segment of the content URL, so the text that remains ends with
			// '/'. Example: ".../media/abc/original.png" keeps ".../media/abc/". Without the
			// trailing slash, the relative URI built from it would replace the parent segment
			// instead of being appended.
			var mediaBaseUrl = metaResponse.ContentUrl.AbsoluteUri.Remove(metaResponse.ContentUrl.AbsoluteUri.Length - metaResponse.ContentUrl.Segments.Last().Length);
			return mediaBaseUrl;
		}
    }
}
